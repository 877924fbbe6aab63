/*
 * Opens the endless and multiplayer windows' pages and presses a disabled button the way a touch
 * would. Shown collects components only from active objects, so the counts cover what is on
 * screen. The tests prepare a save through Play.Menu or MenuTests.StartAt, then type commands and
 * read DataController, the log and the shown rows.
 */
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The endless and multiplayer windows' pages, and a button pressed as a touch presses it.
public class WindowTests
{
    /// <summary>
    /// Unlike Play.Find, only active objects are searched, and every match is returned.
    /// </summary>
    static T[] Shown<T>() where T : Component => EngineLoop.AllObjects()
        .Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).Where(c => c != null).ToArray();

    [Fact]
    public void ButtonTheGameTurnedOffDoesNothingWhenPressed()
    {
        Play.Menu(() =>
        {
            DataController.shopData.currentLives = 10;
            DataController.shopData.coins = 100;
        });
        Play.Run("send ScreenMain OnLivesClicked", "wait 1");
        // A touch on a disabled button is only logged; coins, lives and the open dialog stay as
        // they were.
        Assert.Contains("button coinsBtn is off", Play.Log("press coinsBtn", "wait 1"));
        Assert.Equal(100, DataController.shopData.coins);
        Assert.Equal(10, DataController.shopData.currentLives);
        Assert.Equal(DialogController.DialogType.BuyLives, ScreenManager.Instance.dialogController.currDialog);
    }

    [Fact]
    public void EndlessAndMultiplayerWindowsListTheirPages()
    {
        MenuTests.StartAt(25);
        // A score is saved under the signed-in player's id before the windows open, so the
        // leaderboard has a row for the player.
        Playtomic.Leaderboards.saveAllTimeScore(new PlayerScore { playerid = PlayGamesPlatform.Instance.GetUserId(), playername = "Ann", points = 1200 }, null);
        Play.Run("wait 1", "send ControlsPanel OnEndlessClicked", "wait 2", "send EndlessWindow OnButtonClicked", "wait 1",
            "press tabAchievements", "wait 1");
        // Distinct achievements are counted, so a repeated row cannot make up for a missing one.
        Assert.Equal(Enum.GetValues(typeof(GameServicesController.Achievement)).Length,
            Shown<AchievementUIItem>().Select(row => row.achievement).Distinct().Count());
        Play.Run("send EndlessWindow OnButtonClicked", "wait 1", "send ControlsPanel OnPinsClicked", "wait 2",
            "send MultiplayerWindow OnButtonClicked", "wait 1");
        // The player is first in the top three and in the rows around the player.
        Assert.Equal(2, Shown<PlayerUIItem>().Length);
        Assert.Equal("Ann", Play.Text("name"));
        // Pressing the window button again closes the leaderboard page without an error.
        Play.Run("send MultiplayerWindow OnButtonClicked", "wait 1");
        Assert.Empty(EngineLoop.Exceptions);
    }
}
