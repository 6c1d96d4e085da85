/*
 * Any collider entering this trigger whose object has an IDead component gets Deaded called.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D coll)
    {
        IDead idead = coll.gameObject.GetComponent<IDead>();
        if (idead != null)
        {
            idead.Deaded();
        }
    }
}
