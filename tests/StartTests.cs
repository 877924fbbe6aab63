/*
 * Plays a fresh save's first session from start to finish: the tutorial is closed, five taps
 * finish level 1 with a win, and returning to the menu shows the current level advanced to 2.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void TypedSessionPlaysLevelOneToResultAndBackToMenu()
    {
        Play.Start();
        Play.Run("wait 1", "send TutorialDialog OnButtonPressed", "wait 1");
        for (int i = 0; i < 5; i++)
            Play.Run("tap", "wait 1");
        Play.Run("wait 2");
        Assert.Equal(ScreenManager.ScreenType.Result, ScreenManager.Instance.activeScreen);
        Assert.Equal("You win", Play.Text("textTitle"));
        Play.Run("send ScreenResult OnMenuClicked", "wait 2");
        Assert.Equal(ScreenManager.ScreenType.Main, ScreenManager.Instance.activeScreen);
        Assert.Equal(2, DataController.PlayerData.GetCurrentLevel());
    }
}
