/*
 * Right level boundary: sends its position to DeleGetVec.getVecMax in Start.
 */
using UnityEngine;

public class WallEnd : MonoBehaviour
{
    public static int currLevel;

    private void Awake()
    {
    }

    void Start()
    {
        DeleGetVec.getVecMax(this.transform.position);
    }
}
