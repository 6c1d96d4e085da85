/// <summary>
/// Hands the hero's transform to the camera.
/// </summary>
public static class GetTrans
{
    public static GetTransform getTransform;
}
