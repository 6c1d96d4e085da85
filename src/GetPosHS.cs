/*
 * Checkpoint: on player contact it stores its position in Common.VecPosHS, hides itself and
 * subscribes to DeleAll.setActiveGO so a later broadcast can show it again.
 */
using UnityEngine;

public class GetPosHS : MonoBehaviour
{
    private void OnEnable()
    {
        // Unsubscribing on re-enable keeps repeated triggers from stacking handlers.
        DeleAll.setActiveGO -= SetActiveHS;
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if ( coll.gameObject.tag == "Player")
        {
            Common.VecPosHS  = this.gameObject.transform.position;
            this.gameObject.SetActive(false);
            DeleAll.setActiveGO += SetActiveHS;
        }
    }

    private void SetActiveHS(bool value)
    {
        this.gameObject.SetActive(value);
    }

}
