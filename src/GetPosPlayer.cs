/*
 * On start, passes this transform to DeleAll.changePosPlayer when a handler is set.
 */
using UnityEngine;

public class GetPosPlayer : MonoBehaviour
{
    void Start()
    {
        if (DeleAll.changePosPlayer != null)
            DeleAll.changePosPlayer(this.transform);
    }
}
