/// <summary>
/// Three button identifiers: left, right and jump.
/// </summary>
enum BButton
{
    LEFT, RIGHT, JUMP
}
