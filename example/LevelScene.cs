namespace Example
{
    /// <summary>Scene 3, level (filled by the level issue).</summary>
    public static class LevelScene
    {
        public static void Build()
        {
        }
    }
}
