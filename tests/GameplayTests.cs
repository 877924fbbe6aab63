using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// A level is won by steady taps; a wrong colour and a dot on a dot lose; endless; revive.
public class GameplayTests
{
    static void CloseTutorial() => Play.Run("wait 1", "send TutorialDialog OnButtonPressed", "wait 1");

    /// <summary>A first start, its level 1 left through the pause dialog, with the player at level.</summary>
    static void StartOnMenu(int level)
    {
        Play.Start();
        CloseTutorial();
        while (DataController.PlayerData.GetCurrentLevel() < level)
            DataController.PlayerData.IncreaseLevel();
        // Endless shows unlocked once its unlock animation has been seen.
        PlayerPrefs.SetInt(Keys.KEY_ENDLESSANIM, 1);
        Play.Run("send ScreenGameplay OnPausePressed", "wait 1", "send PauseDialog OnMenuClicked", "wait 2");
    }

    /// <summary>What a level button does.</summary>
    static void OpenLevel(int level, bool bonus = false, string path = "")
    {
        ScreenManager.Instance.InitLevelData(level, bonus, path);
        ScreenManager.Instance.changeScreen(ScreenManager.ScreenType.Game);
        Play.Run("wait 2");
    }

    static void OpenEndless()
    {
        Play.Run("send ControlsPanel OnEndlessClicked", "wait 1");
        // The run's colours are random; a fixed seed makes it the same run every time.
        Random.InitState(3);
        Play.Run("send EndlessWindow OnPlayClicked", "wait 2");
        CloseTutorial();
    }

    static IEnumerable<GameDot> DotsUnder(Transform parent) => Enumerable.Range(0, parent.childCount)
        .Select(i => parent.GetChild(i).GetComponent<GameDot>()).Where(d => d != null);

    static GameplayController Active => ScreenManager.Instance.activeScreen == ScreenManager.ScreenType.Game
        && Play.Find<EndlessController>().gameObject.activeSelf ? Play.Find<EndlessController>() : Play.Find<ArcadeController>();

    /// <summary>The dot on top of the queue, the next one thrown.</summary>
    static GameDot NextDot() => DotsUnder(Active.throwController.transform)
        .OrderByDescending(d => d.transform.position.y).First();

    static CircleControl Circle => Active.transform.Find("CircleControl").GetComponent<CircleControl>();

    /// <summary>
    /// Waits, as a player watching the circle does, until the section the dot will land on has the
    /// next dot's colour (or another one) with no dot near, or until a dot is right there; then taps.
    /// The dot lands about 0.12 s after the tap, when the endless circle has turned on by turn degrees.
    /// </summary>
    static void ThrowWhen(bool onColour = true, bool onDot = false)
    {
        float turn = 0.12f * DataController.Load(-1, "").circle.rotations[0];
        Vector3 centre = Circle.transform.position;
        for (int i = 0; i < 1000; i++)
        {
            int color = NextDot().ColorType;
            bool colourFits = new[] { -2f, 0f, 2f }.All(d => (color == -2 || Circle.GetCurrentColor(turn + d) == color) == onColour);
            float nearest = DotsUnder(Circle.RotationParent)
                .Select(d => (Quaternion.Euler(0, 0, turn) * (d.transform.position - centre) - Vector3.down * CircleControl.Radius).magnitude)
                .DefaultIfEmpty(9).Min();
            if (onDot ? nearest < 0.2f : colourFits && nearest > 0.75f)
                break;
            Play.Run("wait 0.02");
        }
        Play.Run("tap", "wait 0.15");
    }

    [Theory]
    [InlineData(3, false, "")] // two colours, plain and rainbow dots
    [InlineData(1, true, "bonus_1/")]
    public void SteadyTapsWinALevel(int level, bool bonus, string path)
    {
        StartOnMenu(3);
        OpenLevel(level, bonus, path);
        CloseTutorial();
        for (int i = 0; i < Active.GetDotCount; i++)
            Play.Run("tap", "wait 1");
        Play.Run("wait 2");

        Assert.Equal(ScreenManager.ScreenType.Result, ScreenManager.Instance.activeScreen);
        Assert.Equal("You win", Play.Text("textTitle"));
        Assert.Equal(bonus ? 3 : 4, DataController.PlayerData.GetCurrentLevel());
        Assert.Equal(bonus ? 2 : 1, DataController.PlayerData.GetBonusLevel(0));
    }

    [Theory]
    [InlineData("4")] // the second dot, of the first one's colour, lands on the other colour
    [InlineData("8")] // a full turn later the second dot lands on the first
    public void ADotOnTheWrongColourOrOnADotLoses(string wait)
    {
        StartOnMenu(3);
        OpenLevel(3);
        CloseTutorial();
        Play.Run("tap", "wait " + wait, "tap", "wait 3");

        Assert.Equal(ScreenManager.ScreenType.Result, ScreenManager.Instance.activeScreen);
        Assert.Equal("You lose", Play.Text("textTitle"));
        Assert.Equal(3, DataController.PlayerData.GetCurrentLevel());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void EndlessScoresEachDotOnItsColourAndEndsOnAMiss(bool onDot)
    {
        StartOnMenu(GameConfig.ENDLESS_UNLOCK_LEVEL);
        OpenEndless();
        for (int i = 0; i < 3; i++)
            ThrowWhen();
        Assert.Equal("3", Play.Text("textScore"));
        Assert.Equal(3, DotsUnder(Circle.RotationParent).Count());

        ThrowWhen(onColour: false, onDot: onDot);
        Play.Run("wait 3");

        Assert.Equal(ScreenManager.ScreenType.Result, ScreenManager.Instance.activeScreen);
        Assert.Equal("3", Play.Text("textTitle"));
        Assert.Equal(3, DataController.PlayerData.GetTopScore());
        Assert.Equal(1, DataController.PlayerData.EndlessNumOfPlays);
    }

    [Fact]
    public void EndlessRunUnlocksTheScoreAndPlaysAchievementsItReaches()
    {
        StartOnMenu(GameConfig.ENDLESS_UNLOCK_LEVEL);
        for (int i = 0; i < 99; i++)
            DataController.PlayerData.IncreaseEndlessPlays();
        OpenEndless();
        // The run's first 99 dots, counted as the controller counts them; the 100th is thrown.
        typeof(EndlessController).GetField("score", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Active, 99);
        ThrowWhen();
        ThrowWhen(onColour: false);
        Play.Run("wait 3");

        Assert.Equal("100", Play.Text("textTitle"));
        var unlocked = new[] { "score100", "score200", "plays100" }.Select(a => PlayerPrefs.GetInt(a, 0)).ToArray();
        Assert.Equal(new[] { 1, 0, 1 }, unlocked);
        int reported = 0;
        Social.LoadAchievements(achievements => reported = achievements.Count(a => a.completed));
        Assert.Equal(2, reported);
    }

    [Theory]
    [InlineData(false)] // level 1, paid with coins
    [InlineData(true)] // endless, paid with a rewarded video
    public void ReviveReturnsTheLostDotAndPlayGoesOn(bool endless)
    {
        StartOnMenu(GameConfig.ENDLESS_UNLOCK_LEVEL);
        GameDot lost;
        int thrown;
        if (endless)
        {
            // A revive is offered after more than 20 throws, more than the pool's dots.
            OpenEndless();
            for (int i = 0; i < 20; i++)
                ThrowWhen();
            Assert.Equal("20", Play.Text("textScore"));
            lost = NextDot();
            ThrowWhen(onColour: false);
        }
        else
        {
            // More than half the dots are thrown; the third lands on the first a full turn later.
            DataController.shopData.coins = GameConfig.reviveCost[0];
            OpenLevel(1);
            Play.Run("tap", "wait 1", "tap", "wait 5");
            lost = NextDot();
            Play.Run("tap");
        }
        thrown = Active.throwController.currentThrow;
        Play.Run("wait 1.5");
        Assert.Equal(DialogController.DialogType.Revive, ScreenManager.Instance.dialogController.currDialog);

        Play.Run(endless ? "send ReviveDialog OnReviveAdClicked" : "send ReviveDialog OnReviveClicked", "wait 2");

        Assert.Equal(ScreenManager.ScreenType.Game, ScreenManager.Instance.activeScreen);
        Assert.Equal(DialogController.DialogType.None, ScreenManager.Instance.dialogController.currDialog);
        Assert.Same(lost, NextDot());
        Assert.Equal(endless ? thrown : thrown - 1, Active.throwController.currentThrow);
        Assert.Equal(0, DataController.shopData.coins);
        if (endless)
        {
            ThrowWhen();
            Assert.Equal("21", Play.Text("textScore"));
        }
        else
        {
            Play.Run("wait 0.5");
            for (int i = 0; i < 3; i++)
                Play.Run("tap", "wait 1");
            Play.Run("wait 2");
            Assert.Equal("You win", Play.Text("textTitle"));
        }
    }
}
