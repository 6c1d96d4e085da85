/// <summary>
/// NONE is zero, so an unset field reads as NONE.
/// </summary>
public enum ButtonItemClick //all button item
{
    NONE,
    UNLOCK,
    HOISINH,
    HEALTH,
    PLAYER,
}
