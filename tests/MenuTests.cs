/*
 * Drives the main menu through Play's typed commands and checks what the game shows or stores
 * afterwards. StartAt writes player.json and analytics.json into the save folder before the game
 * starts, so each test opens the menu at a chosen campaign and bonus level. The tests then send
 * handler names to windows and buttons and read shared singletons such as ScreenManager.Instance,
 * DataController and ScenesManager.Instance. They cover tab paging, locked and unlocked level
 * buttons, unlock thresholds for the endless and multiplayer modes, a declined coin purchase, and
 * the once-a-day free spin.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The menu's pages, the locked modes, the shop's purchases and the daily spin.
public class MenuTests
{
    /// <summary>A second start (the menu, not the first session's level) with the player at level.</summary>
    public static string StartAt(int level, int bonusLevel = 1)
    {
        // Play.Start creates the folder, runs prepare, then starts the game, so both files are in
        // place before the game reads them; the returned folder path lets a test restart on the
        // same save.
        return Play.Start(prepare: save =>
        {
            // The JSON is built by concatenation, so both numbers go in bare and bonusLevels gets
            // a single entry; StartAt(35) writes "currentLevel":35 and "bonusLevels":[1].
            File.WriteAllText(Path.Combine(save, "player.json"), "{\"currentLevel\":" + level
                + ",\"bonusLevels\":[" + bonusLevel + "],\"tutorialsSeen\":[1,2,3],\"sounds\":true,\"music\":true,\"language\":\"en\"}");
            // A saved session count of 1 makes this start a later session, which StartAt's summary
            // says opens the menu rather than a level.
            File.WriteAllText(Path.Combine(save, "analytics.json"), "{\"sessionCounter\":1}");
        });
    }

    [Fact]
    public void TabSlidesItsPageIntoView()
    {
        StartAt(2);
        Play.Run("wait 1", "send ControlsPanel OnBonusClicked", "wait 1");
        var pages = Play.Find<SubScreenController>();
        Assert.Equal(SubScreenController.Item.Bonus, pages.activeItem);
        // Checked to three decimal places: once the one-second wait is over, the slide must have
        // finished with the bonus page at local x 0.
        Assert.Equal(0f, pages.GetActiveScreen.transform.localPosition.x, 3);
        // IsScrolling is static, but Play.Start resets every static field, so a value left by an
        // earlier test cannot make this pass.
        Assert.False(SubScreenController.IsScrolling);
    }

    /// <summary>
    /// StartAt(2) with bonus level 1 leaves Level3 and BonusLevel2 locked, and campaign levels
    /// carry an empty path while bonus levels carry "bonus_1/".
    /// </summary>
    [Theory]
    [InlineData("OnArcadeClicked", "ArcadeWindow", "Level", 2, "")]
    [InlineData("OnBonusClicked", "BonusWindow", "BonusLevel", 1, "bonus_1/")]
    public void LevelButtonStartsItsLevelAndTheNextIsLocked(string page, string window, string button, int level, string path)
    {
        StartAt(2);
        // The locked button's name is the prefix plus level + 1; "Level" with level 2 gives "send
        // Level3 OnClicked".
        Play.Run("wait 1", "send ControlsPanel " + page, "wait 1", "send " + window + " OnButtonClicked", "wait 1",
            "send " + button + (level + 1) + " OnClicked", "wait 1");
        // A locked level only opens a text dialog and leaves the menu on screen.
        Assert.Equal(DialogController.DialogType.Text, ScreenManager.Instance.dialogController.currDialog);
        Assert.Equal(ScreenManager.ScreenType.Main, ScreenManager.Instance.activeScreen);
        // The text dialog is closed through TutorialDialog before the unlocked button of the same
        // window is pressed.
        Play.Run("send TutorialDialog OnButtonPressed", "wait 1", "send " + button + level + " OnClicked", "wait 1");
        Assert.Equal(ScreenManager.ScreenType.Game, ScreenManager.Instance.activeScreen);
        // The level start is read back from the extras that ScreenManager hands to the game
        // screen.
        Assert.Equal(level, ScreenManager.Instance.extras.GetInt(Keys.KEY_PLAYING_LEVEL));
        Assert.Equal(path, ScreenManager.Instance.extras.GetString(Keys.KEY_LEVEL_PATH));
    }

    [Fact]
    public void LockedBonusGroupNamesItsOwnUnlockLevel()
    {
        // The player is at level 35, so the unlock level the message names must come from the
        // group of BonusLevel56, not from the player's progress.
        StartAt(35);
        Play.Run("wait 1", "send ControlsPanel OnBonusClicked", "wait 1", "send BonusWindow OnButtonClicked", "wait 1",
            "send BonusLevel56 OnClicked", "wait 1");
        // The message is read from the textMessage child's localized text component and its
        // textObject.
        var message = Play.Find<TutorialDialog>().transform.Find("textMessage").GetComponent<SmartLocalization.Editor.LocalizedTextPro3D>();
        // The leading space makes the formatted level 81 a separate word at the end of the
        // message.
        Assert.EndsWith(" " + LevelHelper.GetFormattedLevel(81), message.textObject.text);
    }

    /// <summary>
    /// Endless opens at level 16 but not at 15, and at 16 it starts whether or not the unlock flag
    /// is set.
    /// </summary>
    [Theory]
    [InlineData(15, false, false)]
    [InlineData(16, false, true)]
    [InlineData(16, true, true)]
    public void EndlessStartsFromItsUnlockLevel(int level, bool unlockSeen, bool starts)
    {
        string save = StartAt(level);
        if (unlockSeen)
        {
            // The flag goes into PlayerPrefs and is saved, then the game restarts on the same save
            // so the new start sees it.
            PlayerPrefs.SetInt(Keys.KEY_ENDLESSANIM, 1);
            PlayerPrefs.Save();
            Play.Start(save);
        }
        Play.Run("wait 1", "send ControlsPanel OnEndlessClicked", "wait 2", "send EndlessWindow OnPlayClicked", "wait 1");
        if (starts)
        {
            Assert.Equal(ScreenManager.ScreenType.Game, ScreenManager.Instance.activeScreen);
            // Endless play is marked by a playing level of -1 in the extras.
            Assert.Equal(-1, ScreenManager.Instance.extras.GetInt(Keys.KEY_PLAYING_LEVEL));
        }
        else
        {
            Assert.Equal(ScreenManager.ScreenType.Main, ScreenManager.Instance.activeScreen);
            Assert.Equal(DialogController.DialogType.Text, ScreenManager.Instance.dialogController.currDialog);
        }
    }

    /// <summary>
    /// Multiplayer opens at level 25 but not at 24; without a saved name a PlayerInfo dialog
    /// appears, and with one the network scene loads.
    /// </summary>
    [Theory]
    [InlineData(24, false, DialogController.DialogType.Text, ScenesManager.SceneName.Main)]
    [InlineData(25, false, DialogController.DialogType.PlayerInfo, ScenesManager.SceneName.Main)]
    [InlineData(25, true, DialogController.DialogType.None, ScenesManager.SceneName.NetworkGame)]
    public void MultiplayerStartsFromItsUnlockLevel(int level, bool named, DialogController.DialogType dialog, ScenesManager.SceneName scene)
    {
        StartAt(level);
        if (named)
        {
            // The name is set after the menu has started and before the window is opened.
            ZPlayerPrefs.SetString(Keys.KEY_PLAYER_NAME, "Ana");
        }
        Play.Run("wait 1", "send ControlsPanel OnPinsClicked", "wait 2", "send MultiplayerWindow OnPlayClicked");
        Assert.Equal(scene, ScenesManager.Instance.activeScene);
        // Once the scene has changed the dialog is not checked, so the None in the third row is
        // never asserted.
        if (!named)
        {
            Assert.Equal(dialog, ScreenManager.Instance.dialogController.currDialog);
        }
    }

    [Fact]
    public void CoinPackIsAskedOfTheStoreAndUnpaidGivesNothing()
    {
        StartAt(2);
        Play.Run("wait 1", "send ControlsPanel OnShopClicked", "wait 1");
        // Coins are read before the purchase so the last assert can show that nothing was added.
        int coins = DataController.shopData.coins;
        // Log captures console output only while these two commands run.
        string log = Play.Log("send ShopWindow OnCoins1Clicked", "wait 1");
        Assert.Contains("Inapp_Clicked", log);
        Assert.Contains("purchase of " + IAPurchaser.productIDcoins1 + " declined", log);
        Assert.Equal(coins, DataController.shopData.coins);
    }

    [Fact]
    public void FreeSpinOncePerDay()
    {
        StartAt(2);
        Play.Run("wait 1", "send ControlsPanel OnShopClicked", "wait 1", "send ShopWindow OnFreeSpinsClicked", "wait 1");
        Assert.Equal(DialogController.DialogType.LuckyWheel, ScreenManager.Instance.dialogController.currDialog);
        // Opening the wheel records the spin time; the check allows up to 60000 ms, one minute,
        // between that time and now.
        long spun = DataController.shopData.lastLuckyWheelRotationTime;
        Assert.InRange(DataController.CurrentTimeMillis - spun, 0, 60000);

        // A second press on the same day opens nothing and leaves the stored time alone.
        Play.Run("send LuckyWheelDialog OnXPressed", "wait 1", "send ShopWindow OnFreeSpinsClicked", "wait 1");
        Assert.Equal(DialogController.DialogType.None, ScreenManager.Instance.dialogController.currDialog);
        Assert.Equal(spun, DataController.shopData.lastLuckyWheelRotationTime);

        // Setting the stored time back by 86,400,000 ms, a full day, then saving makes the next
        // press open the wheel again without a restart.
        DataController.shopData.lastLuckyWheelRotationTime = spun - 24 * 60 * 60 * 1000L;
        DataController.SavePlayer();
        Play.Run("send ShopWindow OnFreeSpinsClicked", "wait 1");
        Assert.Equal(DialogController.DialogType.LuckyWheel, ScreenManager.Instance.dialogController.currDialog);
    }
}
