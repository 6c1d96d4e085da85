using UnityEngine;

/// <summary>
/// Has an unused Rigidbody field and an empty Start.
/// </summary>
public class testTT : MonoBehaviour
{
    Rigidbody rigidbody_2D;
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
