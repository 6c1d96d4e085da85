/*
 * Checks the numbered saved-value lists on PlayerPrefab, then checks that an analytics call and a
 * log call each produce exactly one matching output line. Every test starts from Fresh(). The
 * define makes ENABLE_LOG a symbol for this file, and the DeLog test depends on it.
 */
#define ENABLE_LOG
using Xunit;
using static Tests.GameRun;

namespace Tests
{
    public class SavedValuesTests
    {
        [Fact]
        public void ListsNumberFromOneAndPadWithFalse()
        {
            Fresh();
            // AddList appends at the next index. Two calls give keys 1 and 2 and a count of 2.
            PlayerPrefab.AddList("Item ", true, "countItems");
            PlayerPrefab.AddList("Item ", false, "countItems");
            Assert.Equal(2, PlayerPrefab.countList("countItems"));
            Assert.True(PlayerPrefab.GetValuesList("Item ", 1));
            Assert.False(PlayerPrefab.GetValuesList("Item ", 2));

            // AddList2 writes at a given index. Index 3 on an empty list sets the count to 3, and
            // slots 1 and 2 read false.
            PlayerPrefab.AddList2("Day ", 3, true, "countDays");
            Assert.Equal(3, PlayerPrefab.countList("countDays"));
            Assert.False(PlayerPrefab.GetValuesList("Day ", 1));
            Assert.False(PlayerPrefab.GetValuesList("Day ", 2));
            Assert.True(PlayerPrefab.GetValuesList("Day ", 3));
            // Writing below the count replaces that slot and leaves the count at 3.
            PlayerPrefab.AddList2("Day ", 1, true, "countDays");
            Assert.Equal(3, PlayerPrefab.countList("countDays"));
            Assert.True(PlayerPrefab.GetValuesList("Day ", 1));
        }

        [Fact]
        public void AnalyticsEventReachesTheStandInOnce()
        {
            Fresh();
            PlayerPrefab.AnalyticsWinLevel(7);
            // Exactly one match means the event was sent once, with the level number in both the
            // event name and its parameter.
            Assert.Equal(1, Count("[analytics] Win_Level7 Level=7"));
        }

        [Fact]
        public void DeLogWritesWhenEnableLogIsDefined()
        {
            Fresh();
            Log.DeLog("logged once");
            Assert.Equal(1, Count("[log] logged once"));
        }
    }
}
