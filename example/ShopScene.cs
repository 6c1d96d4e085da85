namespace Example
{
    /// <summary>Scene 2, shop (filled by the shop issue).</summary>
    public static class ShopScene
    {
        public static void Build()
        {
        }
    }
}
