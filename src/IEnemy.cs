/*
 * Declares IEnemy and SpecificEnemy, two MonoBehaviours with empty Start and Update.
 */
using UnityEngine;

public class IEnemy : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
public class SpecificEnemy : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
