/*
 * Asset holding enemy movement settings; EnyFire copies all five onto its speed and Rigidbody2D.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MovementEnemyConfig", menuName = "GameConfiguration/MovementEnemyConfig", order = 3)]
public class MovementEnemyConfig : ScriptableObject
{
    public float force;
    public float mass;
    public float angularDrag;
    public float linearDrag;
    public float gravityScale;
}
