// Sounds and settings, rewarded videos, countdowns and the lucky wheel, each through scene Main.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class SharedTests
{
    [Theory]
    [InlineData(false, "send ScreenMain OnSettingsClicked")] // closed, and the game does not quit
    [InlineData(true, "send ScreenGameplay OnPausePressed")] // the game goes on
    public void BackClosesTheOpenDialogOnly(bool inGame, string open)
    {
        // The in-game case uses a fresh save, whose first session opens level 1 behind a tutorial
        // dialog.
        if (inGame)
        {
            Play.Start();
            Play.Run("wait 1", "send TutorialDialog OnButtonPressed", "wait 1");
        }
        else
        {
            // The menu case uses a save past its first session, so the menu is on screen.
            Play.Menu();
        }
        // Back is pressed while the dialog is open.
        Play.Run(open, "wait 1", "back", "wait 1");
        Assert.Equal(DialogController.DialogType.None, ScreenManager.Instance.dialogController.currDialog);
        Assert.Equal(inGame ? ScreenManager.ScreenType.Game : ScreenManager.ScreenType.Main, ScreenManager.Instance.activeScreen);
        // Back only closed the dialog; it did not ask the game to quit.
        Assert.False(EngineLoop.QuitRequested);
        // The circle moves again in the game after the pause dialog closes, and it does not move
        // on the menu.
        Assert.Equal(inGame, Play.Find<CircleControl>().IsMoving);
    }

    [Fact]
    public void SettingsTogglesSilenceSoundsAndMusicAcrossARestart()
    {
        // The save path is kept so the game can restart on it later.
        string save = Play.Menu();
        Assert.True(SoundManager.Instance.musicSource.isPlaying);
        // Sound and music are both turned off in the same step, with no wait between them.
        Play.Run("send ScreenMain OnSettingsClicked", "wait 1", "send SettingsDialog OnSoundClicked", "send SettingsDialog OnMusicClicked");
        Assert.False(SoundManager.Instance.musicSource.isPlaying);
        // With sound off, closing and reopening settings plays no sound at all.
        Assert.DoesNotContain("PlayOneShot", Play.Log("send SettingsDialog OnXPressed", "wait 1", "send ScreenMain OnSettingsClicked", "wait 1"));

        // A restart on the same save must keep both settings off.
        Play.Start(save);
        Play.Run("wait 1");
        Assert.False(SoundManager.Instance.musicSource.isPlaying);
        // Sound is turned back on: the toggle's own press plays no button sound, but the dialog
        // sound is heard later in the same run.
        string log = Play.Log("send ScreenMain OnSettingsClicked", "wait 1", "send SettingsDialog OnSoundClicked", "send SettingsDialog OnXPressed", "wait 1");
        Assert.DoesNotContain("PlayOneShot soundButton", log);
        Assert.Contains("PlayOneShot soundDialogIn", log);
    }

    [Fact]
    public void VideoWatchedFromTheMenusBuyLivesDialogGivesTwoLives()
    {
        // The save starts with 10 lives, so the two from the video give 12.
        Play.Menu(() => DataController.shopData.currentLives = 10);
        Play.Run("send ScreenMain OnLivesClicked", "wait 1");
        Assert.Equal(DialogController.DialogType.BuyLives, ScreenManager.Instance.dialogController.currDialog);
        Play.Run("send DialogBuyLives OnLivesAdClicked", "wait 1");
        Assert.Equal(DialogController.DialogType.None, ScreenManager.Instance.dialogController.currDialog);
        Assert.Equal(12, DataController.shopData.currentLives);
        Assert.Equal("12", Play.Text("livesCount"));
    }

    /// <summary>
    /// At 14 lives the gained life fills them and the timer shows MAX; at 13 a new countdown starts
    /// at 15:00.
    /// </summary>
    [Theory]
    [InlineData(14, 15, "MAX")]
    [InlineData(13, 14, "15:00")]
    public void LivesCountdownGivesALifeWhenItRunsOut(int lives, int after, string timer)
    {
        Play.Menu(() =>
        {
            DataController.shopData.currentLives = lives;
            // Setting the start time back by the full regeneration time minus 1000 ms leaves one
            // second, which the timer shows as 00:01.
            DataController.shopData.currentLivesStartTime = DataController.CurrentTimeMillis - GameConfig.LIVES_REGENERATION_DELTA_TIME_MSEC + 1000;
        });
        CountdownAnimation button = ScreenManager.Instance.GetMainScreen.livesButton;
        Assert.Equal(lives, DataController.shopData.currentLives);
        Assert.Equal("00:01", button.timerText.text);
        // A real sleep of 1100 ms, longer than the second left, because the countdown is measured
        // with CurrentTimeMillis; the wait after it lets the game act on that time.
        Thread.Sleep(1100);
        Play.Run("wait 1");
        Assert.Equal(after, DataController.shopData.currentLives);
        Assert.Equal(timer, button.timerText.text);
    }

    [Fact]
    public void FreeSpinsDotsPayTheWheelsSumAndAVideoBuysOneMoreRound()
    {
        Play.Menu();
        Play.Run("send ControlsPanel OnShopClicked", "wait 1", "send ShopWindow OnFreeSpinsClicked", "wait 1");
        Assert.Equal(DialogController.DialogType.LuckyWheel, ScreenManager.Instance.dialogController.currDialog);
        // Opening the wheel has already used the day's free spin.
        Assert.False(ShopWindow.CanShowLuckyWheel());
        LuckyWheelController wheel = Play.Find<LuckyWheelController>();

        int coins = DataController.shopData.coins;
        Spin();
        // The amount won is read from the wheel's own text and must match the change in coins.
        int won = int.Parse(wheel.winCoinsText.text);
        Assert.Equal(coins + won, DataController.shopData.coins);
        // After the spin every dot hangs under the wheel's circle.
        Assert.All(wheel.dotList, dot => Assert.Same(wheel.circle, dot.transform.parent));
        Assert.True(wheel.watchAdBtn.activeSelf);
        // An extra tap after the round pays nothing more.
        Play.Run("send LuckyWheelController OnTap", "wait 6");
        Assert.Equal(coins + won, DataController.shopData.coins);

        // Watching the video buys one more round; afterwards the video button is hidden and only
        // the close button is left.
        Play.Run("send LuckyWheelDialog OnWatchAdPressed", "wait 1");
        Spin();
        Assert.Equal(coins + won + int.Parse(wheel.winCoinsText.text), DataController.shopData.coins);
        Assert.False(wheel.watchAdBtn.activeSelf);
        Assert.True(wheel.closeDialogBtn.activeSelf);
        Play.Run("send LuckyWheelDialog OnCloseDialogPressed", "wait 1");
        Assert.Equal(DialogController.DialogType.None, ScreenManager.Instance.dialogController.currDialog);
    }

    static void Spin()
    {
        // Three taps 0.3 s and 0.2 s apart, then eight seconds for the wheel to stop and pay.
        Play.Run("send LuckyWheelController OnTap", "wait 0.3", "send LuckyWheelController OnTap", "wait 0.2", "send LuckyWheelController OnTap", "wait 8");
    }
}
