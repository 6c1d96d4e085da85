namespace Example
{
    /// <summary>The level objects of job L10, placed along the hero's way in each map (filled by the level-objects issue).</summary>
    public static class LevelObjects
    {
        public static void Add(AssetLevelData level)
        {
        }
    }
}
