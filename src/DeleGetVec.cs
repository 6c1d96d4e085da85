/// <summary>
/// Hands the level's left and right wall positions to the camera.
/// </summary>
public static class DeleGetVec
{
    public static GetVec getVecMin;
    public static GetVec getVecMax;
}
