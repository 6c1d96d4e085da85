using UnityEngine;

/// <summary>
/// While switched on, pushes every body inside its trigger upward each physics step.
/// </summary>
public class FanController : MonoBehaviour
{
    [SerializeField]
    private float forceFan = 30f;

    private bool isOn;

    public void turnOnFan(bool value)
    {
        isOn = value;
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (isOn && coll.attachedRigidbody != null)
        {
            coll.attachedRigidbody.AddForce(Vector2.up * forceFan);
        }
    }
}
