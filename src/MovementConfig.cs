/*
 * Asset holding player movement tuning: start force, jump force, move and jump velocity limits and
 * jump delay.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerMovementConfig", menuName = "GameConfiguration/PlayerMovement", order = 1)]
public class MovementConfig : ScriptableObject
{
    public float moveForceStart;
    public float jumpForce;
    public float maxMoveValocity;
    public float MaxJumpVelocity;
    public float jumDelay;
}
