using UnityEngine;

/// <summary>
/// Holds two object references and has an empty Start.
/// </summary>
public class Test : MonoBehaviour
{
    public GameObject go, go2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

}
