using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
    public class HomeTests
    {
        [Fact]
        public void FirstLaunchSeedsDefaultsAndWelcomes()
        {
            Fresh();
            Input("wait 1");
            Assert.Equal(1, Saved("Level 1"));
            Assert.Equal(1, Saved("Player 0"));
            Assert.Equal(10, Saved("currHealth"));
            Assert.Equal(10, Saved("startValue"));
            Assert.Equal(10, Saved("diamoValue"));
            Assert.Equal(1, Saved("sounded"));
            Assert.True(Shown("DialogFirstOpen"));
            Assert.Equal(Vector3.one, Obj("DialogFirstOpen").transform.localScale);
            Input("tap HomeControler.ExitDilogFirstOpen", "wait 1");
            Assert.False(Shown("DialogFirstOpen"));
        }
    }
}
