// The save across a restart, lives that come back while the game is closed, timed offers and the wheel.
using System;
using System.Linq;
using Area730.Notifications;
using UnityEngine;
using Xunit;

public class DataTests
{
    /// <summary>
    /// One lives-regeneration period in milliseconds; the lives cases below give times as tenths of
    /// it.
    /// </summary>
    const long Life = GameConfig.LIVES_REGENERATION_DELTA_TIME_MSEC;
    const long Hour = 3600 * 1000L;

    /// <summary>
    /// Every saved time below is written as an offset from this clock, so the cases don't depend on
    /// the wall time.
    /// </summary>
    static long Now => DataController.CurrentTimeMillis;

    /// <summary>
    /// Each test writes saved state through this action, and after Play.Menu returns it checks what
    /// the game made of that state.
    /// </summary>
    static void Restart(Action<ShopData> change) => Play.Menu(() => change(DataController.shopData));

    [Fact]
    public void EveryLevelTheGameCanOpenLoads()
    {
        // The level numbers run from 1 to LAST_LEVEL, then -1, then fifteen numbers after each
        // block: 700 gives 701 to 715, up to 1015 for block 1000.
        var campaign = Enumerable.Range(1, LevelHelper.LAST_LEVEL).Append(-1)
            .Concat(new[] { 700, 800, 900, 1000 }.SelectMany(block => Enumerable.Range(block + 1, 15)));
        foreach (int number in campaign)
            Assert.Equal(number, DataController.Load(number, "").number);
        // The bonus set at path "bonus_1/" must hold one level per flag label, and level n is
        // named after label n-1; for example, level 1 has the key "Flags." plus FLAG_LABELS[0].
        int flags = new PlayerData().GetBonusLevelSize(0);
        Assert.Equal(LevelHelper.FLAG_LABELS.Length, flags);
        for (int number = 1; number <= flags; number++)
            Assert.Equal("Flags." + LevelHelper.FLAG_LABELS[number - 1], DataController.Load(number, "bonus_1/").lvlNameKey);
    }

    [Fact]
    public void RestartOnTheSameSaveContinuesIt()
    {
        // A level, a music toggle and 40 coins are changed before the restart; the asserts below
        // expect all three back, in the second session.
        Restart(shop =>
        {
            DataController.PlayerData.IncreaseLevel();
            DataController.PlayerData.ToggleMusic();
            shop.coins += 40;
        });
        Assert.Equal(2, DataController.AnalyticsData.SessionCounter);
        Assert.Equal(ScreenManager.ScreenType.Main, ScreenManager.Instance.activeScreen);
        Assert.Equal(2, DataController.PlayerData.GetCurrentLevel());
        Assert.False(DataController.PlayerData.IsMusic());
        // The label shows exactly 40, which holds only if the save had no coins before the change.
        Assert.Equal("40", Play.Text("coinTextValue"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Theory]
    [InlineData(3, 25, 5)]     // two lives due: one counted on load, the other by the countdown
    [InlineData(2, 5, 2)]      // half a period: none yet
    [InlineData(14, 30, 15)]   // more due than missing: capped
    [InlineData(0, 1000, 15)]  // long closed: full
    public void LivesComeBackWhileClosedUpToTheCap(int lives, int tenthsOfPeriodAgo, int expected)
    {
        Restart(shop =>
        {
            shop.currentLives = lives;
            // The multiplication comes before the division, so fractions of a period survive; with
            // 25 the start lies 2.5 periods back, and 3 lives become 5.
            shop.currentLivesStartTime = Now - Life * tenthsOfPeriodAgo / 10;
        });
        Assert.Equal(expected, DataController.GetCurrentLives());
        // The lives clock must be cleared (0) exactly when lives reach MAX_LIVES_COUNT, and kept
        // running otherwise.
        Assert.Equal(expected == GameConfig.MAX_LIVES_COUNT, DataController.shopData.currentLivesStartTime == 0);
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(73, true)]
    public void OutOfLivesOffersLivesOnlyAfterTheUnlimitedPeriod(int hoursAgo, bool offered)
    {
        Restart(shop =>
        {
            shop.currentLives = 0;
            // The lives timer starts now, so no life has come back yet; only the unlimited-lives
            // start differs between the cases (1 hour ago versus 73).
            shop.currentLivesStartTime = Now;
            shop.unlimitedLivesStartTime = Now - hoursAgo * Hour;
        });
        Assert.Equal(offered, ScenesManager.Instance.ShowBuyLivesDialog());
        // One second lets the dialog open before currDialog is read.
        Play.Run("wait 1");
        Assert.Equal(offered, ScreenManager.Instance.dialogController.currDialog == DialogController.DialogType.BuyLives);
    }

    [Theory]
    [InlineData(0, 0, -1)]           // nothing due yet
    [InlineData(24 * 60 + 1, 0, 0)]  // a day after the first start: offer 0
    [InlineData(48 * 60 + 15, 0, 2)] // past offer 2's date (2 days 10 min): the latest one due
    [InlineData(48 * 60 + 15, 1, -1)] // an offer was bought: none ever again
    public void TimedOfferFallsDueOnResume(int minutesSinceFirstStart, int purchased, int expected)
    {
        Restart(shop =>
        {
            // The L keeps the product a long; for example, 48*60+15 = 2895 minutes becomes
            // 173,700,000 ms.
            shop.specialOfferInitTime = Now - minutesSinceFirstStart * 60 * 1000L;
            shop.specialOfferPurchased = purchased;
        });
        Assert.Equal(expected, DataController.SpecialOfferToShowInGame());
        // After a pause and a resume, the same offer must be published in specialOfferToShowID and
        // still be due.
        Play.Run("pause", "resume", "wait 1");
        Assert.Equal(expected, ScenesManager.specialOfferToShowID);
        Assert.Equal(expected, DataController.SpecialOfferToShowInGame());
        // A shown offer gets its current start time stamped at that moment, within the last five
        // seconds.
        if (expected >= 0)
            Assert.InRange(Now - DataController.shopData.specialOfferCurrentStartTime, 0, 5000);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(24, true)]
    public void WheelFallsDueAtTheMidnightAfterTheLastSpin(int hoursSinceSpin, bool due)
    {
        // After 24 hours, a midnight has passed since the spin whatever the local time; at 0
        // hours, the next midnight still lies ahead.
        Restart(shop => shop.lastLuckyWheelRotationTime = Now - hoursSinceSpin * Hour);
        Assert.Equal(due, DataController.GetWheelDateInMillis() <= Now);
        Assert.Equal(due, ShopWindow.CanShowLuckyWheel());
        Play.Run("pause");
        // On pause, a wheel notification is scheduled only while the wheel is not yet due.
        Assert.Equal(!due, AndroidNotifications.Scheduled.Any(n => n.Id == (int)ScenesManager.NotificationType.LuckyWheel));
    }
}
