/*
 * Blinks a fire object by toggling goFire between active and inactive each time the timer runs
 * out.
 */
using UnityEngine;

public class FireController : MonoBehaviour
{
    [SerializeField]
    private GameObject goFire;

    [SerializeField]
    private float timeFire = 2f;

    private void Update()
    {
        timeFire -= Time.deltaTime;
        if (timeFire <0)
        {
            // The serialized timeFire sets only the first interval; every later interval is 2
            // seconds.
            timeFire = 2f;
            if (goFire.activeSelf)
            {
                goFire.SetActive(false);
            }
            else
            {
                goFire.SetActive(true);
            }
        }
    }
}
