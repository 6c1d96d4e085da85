/*
 * Effect and attack-mode enums, with interfaces reporting them; effect types also expose force
 * values.
 */
using UnityEngine;

public enum EEffectType
{
    NONE, NORMAL, FIRE, WARTER, LAZER
}
public enum ModeAtt
{
    NONE, NORMALL, FIRE, WARTER
}
public interface IEffectType
{
    EEffectType TypeEffect();
    float ForceBat(bool isAttacked);
    Vector2 VecForce(float x, float y);
}
public interface IModeAttack
{
    ModeAtt ModeActtack();
}
