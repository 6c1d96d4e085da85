using UnityEngine;

/// <summary>
/// The main camera: receives the hero and the level's walls, and follows the hero's x kept
/// between the two walls.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    private Transform target;
    private float minX = float.MinValue;
    private float maxX = float.MaxValue;

    void Awake()
    {
        GetTrans.getTransform = SetTarget;
        DeleGetVec.getVecMin = SetMin;
        DeleGetVec.getVecMax = SetMax;
    }

    void SetTarget(Transform player)
    {
        target = player;
    }

    void SetMin(Vector3 vec)
    {
        minX = vec.x;
    }

    void SetMax(Vector3 vec)
    {
        maxX = vec.x;
    }

    void LateUpdate()
    {
        if (target != null)
        {
            Vector3 pos = transform.position;
            pos.x = Mathf.Clamp(target.position.x, minX, maxX);
            transform.position = pos;
        }
    }
}
