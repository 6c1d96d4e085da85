namespace Example
{
    /// <summary>The maps "AssetsData/level 1" to "AssetsData/level 60" (filled by the level issue).</summary>
    public static class LevelLayout
    {
        public static void Register()
        {
        }
    }
}
