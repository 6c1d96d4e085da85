/*
 * Left level boundary: stores its X in Common.minXAndY.x during Awake and sends its position to
 * DeleGetVec.getVecMin in Start. It also makes itself the static Instance, replacing any earlier
 * one.
 */
using UnityEngine;

public class WallBegin : MonoBehaviour
{
    private Transform trans;
    private Player player;

    void Awake()
    {
        Instance = this;
        player = Player.Instance;
        trans = gameObject.transform;
        vecDu = trans.position;
        vecDu.x += kcDu;
        vecDu.y = 10;

        Common.minXAndY.x = trans.position.toVector2().x;

    }

    private Vector3 vecDu;
    public float kcDu = 10;
    void Start()
    {
        DeleGetVec.getVecMin(trans.position);
    }

    public static WallBegin Instance
    {
        get;
        private set;
    }
}
