/*
 * Checks what the result screen pays and takes, and what its buttons start. ShowResult fills the
 * extras as gameplay would and switches straight to the result screen. PlayLevel plays a real
 * level by tapping once for each dot. The tests start on a prepared save through
 * MenuTests.StartAt, or on a fresh one, and then read coins, lives, progress and the night-theme
 * flag from DataController, ScreenManager and ScenesManager.
 */
using UnityEngine;
using Xunit;

// The result screen pays wins, takes lives and starts the night theme trial.
public class ResultTests
{
    /// <summary>What ScreenGameplay leaves in the extras for a campaign level before GoToResult shows the result.</summary>
    static void ShowResult(int level, bool win)
    {
        ScreenManager manager = ScreenManager.Instance;
        // The level data is set first and the flags are added on top of it.
        manager.InitLevelData(level, false, string.Empty);
        manager.extras.AddBool(Keys.KEY_ARCADE_MODE, true);
        manager.extras.AddBool(Keys.KEY_WIN, win);
        // The first-win flag always matches win, so each faked win pays the first-win reward, as
        // the night-theme test expects.
        manager.extras.AddBool(Keys.KEY_FIRST_WIN, win);
        manager.extras.AddBool(Keys.KEY_LASTLEVEL, false);
        // Switches to the result screen directly; the two-second wait lets it show and apply its
        // effects.
        manager.changeScreen(ScreenManager.ScreenType.Result);
        Play.Run("wait 2");
    }

    static void PlayLevel()
    {
        // The dot count is read once at the start, and each tap gets a one-second wait.
        for (int i = Play.Find<ArcadeController>().GetDotCount; i > 0; i--)
        {
            Play.Run("tap", "wait 1");
        }
        Play.Run("wait 2");
    }

    [Fact]
    public void FirstWinPaysAndNextStartsTheNextLevel()
    {
        Play.Start();
        // A fresh save's first session opens level 1 behind a tutorial, which is closed first.
        Play.Run("wait 1", "send TutorialDialog OnButtonPressed", "wait 1");
        PlayLevel();
        Assert.Equal("+" + GameConfig.FIRST_WIN_REWARD, Play.Text("textReward"));
        // Coins equal exactly the reward, so the fresh save starts with none.
        Assert.Equal(GameConfig.FIRST_WIN_REWARD, DataController.shopData.coins);
        Play.Run("send ScreenResult OnNextClicked", "wait 1");
        Assert.Equal(ScreenManager.ScreenType.Game, ScreenManager.Instance.activeScreen);
        // Next starts level 2 straight away.
        Assert.Equal(2, ScreenManager.Instance.extras.GetInt(Keys.KEY_PLAYING_LEVEL));
    }

    [Theory]
    [InlineData(2, 1, "ArcadeWindow", "Level1")] // the level just below the current one
    [InlineData(81, 70, "BonusWindow", "BonusLevel70")] // the last flag, which stays the current one
    public void WinThatMovesNoProgressOnPaysTheSmallReward(int level, int bonusLevel, string window, string button)
    {
        MenuTests.StartAt(level, bonusLevel);
        // The ControlsPanel handler is chosen from the window name, so one row can open either the
        // campaign or the bonus page.
        Play.Run("wait 1", "send ControlsPanel " + (window == "BonusWindow" ? "OnBonusClicked" : "OnArcadeClicked"), "wait 1",
            "send " + window + " OnButtonClicked", "wait 1", "send " + button + " OnClicked", "wait 1");
        PlayLevel();
        Assert.Equal("You win", Play.Text("textTitle"));
        Assert.Equal("+" + GameConfig.NEXT_WIN_REWARD, Play.Text("textReward"));
        Assert.Equal(GameConfig.NEXT_WIN_REWARD, DataController.shopData.coins);
        // Both progress values stay where StartAt put them.
        Assert.Equal((level, bonusLevel), (DataController.PlayerData.GetCurrentLevel(), DataController.PlayerData.GetBonusLevel(0)));
    }

    /// <summary>
    /// Losing level 9 keeps 15 lives, losing level 10 drops to 14, and unlimited lives keep 15.
    /// </summary>
    [Theory]
    [InlineData(9, false, 15)]
    [InlineData(10, false, 14)]
    [InlineData(10, true, 15)]
    public void LossCostsALifeFromLevelTenUnlessLivesAreUnlimited(int level, bool unlimited, int livesAfter)
    {
        // Starting one level higher makes the level shown on the result screen one the player has
        // already unlocked.
        MenuTests.StartAt(level + 1);
        Play.Run("wait 1");
        if (unlimited)
        {
            // Unlimited lives are made active by setting their start time to now.
            DataController.shopData.unlimitedLivesStartTime = DataController.CurrentTimeMillis;
        }
        ShowResult(level, false);
        Assert.Equal(livesAfter, DataController.shopData.currentLives);
        Assert.Equal(livesAfter.ToString(), Play.Text("livesCount"));
        // A lives countdown is running exactly when lives are below the maximum.
        Assert.Equal(livesAfter < GameConfig.MAX_LIVES_COUNT, DataController.shopData.currentLivesStartTime > 0);
    }

    /// <summary>
    /// Both rows end at 0 lives: losing level 10 with one life, or winning level 9 with none.
    /// </summary>
    [Theory]
    [InlineData(10, false, 1, "OnRetryClicked")]
    [InlineData(9, true, 0, "OnNextClicked")]
    public void WithoutLivesTheNextCampaignStartOffersLives(int level, bool win, int lives, string button)
    {
        MenuTests.StartAt(level + 1);
        Play.Run("wait 1");
        DataController.shopData.currentLives = lives;
        // The countdown start is set and saved before the result screen reads the lives.
        DataController.shopData.currentLivesStartTime = DataController.CurrentTimeMillis;
        DataController.SavePlayer();
        ShowResult(level, win);
        Assert.Equal(0, DataController.shopData.currentLives);
        Play.Run("send ScreenResult " + button, "wait 1");
        Assert.Equal(DialogController.DialogType.BuyLives, ScreenManager.Instance.dialogController.currDialog);
        Assert.Equal(ScreenManager.ScreenType.Result, ScreenManager.Instance.activeScreen);
        // Declining the lives offer must release the result screen's static input lock.
        Play.Run("send DialogBuyLives OnNegativeClick", "wait 1");
        Assert.False(ScreenResult.inputLock);
    }

    /// <summary>
    /// The trial starts only after level 7 is won while the dark theme is not owned.
    /// </summary>
    [Theory]
    [InlineData(7, 0, true)]
    [InlineData(6, 0, false)]
    [InlineData(7, 1, false)]
    public void NightThemeTrialStartsAfterLevelSevenIsWon(int level, int themeOwned, bool trial)
    {
        MenuTests.StartAt(level + 1);
        Play.Run("wait 1");
        // Ownership of the dark theme is stored as an int, 0 or 1.
        DataController.shopData.darkThemePurchased = themeOwned;
        ShowResult(level, true);
        Assert.Equal("+" + GameConfig.FIRST_WIN_REWARD, Play.Text("textReward"));
        // The trial flag is checked only after returning to the menu.
        Play.Run("send ScreenResult OnMenuClicked", "wait 2");
        Assert.Equal(ScreenManager.ScreenType.Main, ScreenManager.Instance.activeScreen);
        Assert.Equal(trial, ScenesManager.tryNightThemeInProgress);
    }
}
