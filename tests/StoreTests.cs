// The start with its services, in-app purchases (unpaid unless a test lets one through) and the reminders on pause.
using System;
using System.Linq;
using Area730.Notifications;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
    /// <summary>
    /// The shop data is passed to change while the save is being prepared; with no change the
    /// action does nothing.
    /// </summary>
    static string Menu(Action<ShopData> change = null) => Play.Menu(() => change?.Invoke(DataController.shopData));

    [Fact]
    public void StartRunsItsServicesWithoutAnError()
    {
        string save = Play.Start();
        Play.Run("wait 3");
        Assert.Empty(EngineLoop.Exceptions);
        Assert.True(IAPurchaser.IsInitialized());
        Assert.True(GameServicesController.Instance.isLoggedIn());
        // A successful game-services login is also stored in PlayerPrefs as 1.
        Assert.Equal(1, PlayerPrefs.GetInt(Keys.KEY_SOCIALLOGGED));

        // A restart on the same save must start its services again and count a second session.
        Play.Start(save);
        Play.Run("wait 3");
        Assert.Empty(EngineLoop.Exceptions);
        Assert.True(IAPurchaser.IsInitialized());
        Assert.Equal(2, DataController.AnalyticsData.SessionCounter);
    }

    /// <summary>
    /// Each product's grant: coins, ads removed, both for the special offer, or unlimited lives for
    /// the wheel product opened from the lives dialog.
    /// </summary>
    [Theory]
    [InlineData("ControlsPanel OnShopClicked", "crazy.aa.coins.1", 1500, false, false)]
    [InlineData("ControlsPanel OnShopClicked", "remove_ads", 0, true, false)]
    [InlineData("ControlsPanel OnShopClicked", "aa.crazy.offer1", 13000, true, false)]
    [InlineData("ScreenMain OnLivesClicked", "lucky.wheel.72", 0, false, true)]
    public void PaidPurchaseIsGrantedAndKept(string open, string product, int coins, bool adsRemoved, bool unlimitedLives)
    {
        string save = Menu();
        Play.Run("send " + open, "wait 1");
        Assert.Equal(PurchaseProcessingResult.Complete, StoreStandIn.CompletePurchaseForTest(product));
        Play.Run("wait 2");
        Assert.Empty(EngineLoop.Exceptions);
        // The grant is checked once before and once after a restart on the same save, so it must
        // have been saved.
        for (int start = 0; start < 2; start++)
        {
            Assert.Equal(coins, DataController.shopData.coins);
            Assert.Equal(adsRemoved, DataController.PlayerData.IsAdsRemoved());
            // Unlimited lives count as active while their start time plus the duration is still
            // ahead of now.
            Assert.Equal(unlimitedLives, DataController.shopData.unlimitedLivesStartTime + GameConfig.LIVES_UNLIMITED_DURATION > DataController.CurrentTimeMillis);
            // Only product IDs containing "offer" mark the special offer as bought.
            Assert.Equal(product.Contains("offer") ? 1 : 0, DataController.shopData.specialOfferPurchased);
            Play.Start(save);
            Play.Run("wait 1");
        }
    }

    [Theory]
    [InlineData(1, 15, new[] { 3, 4, 5, 6 })]    // the four timed offers still ahead
    [InlineData(1, 10, new[] { 3, 4, 5, 6, 8 })] // and lives full again in 75 minutes
    [InlineData(0, 10, new int[0])]              // notifications off
    public void PauseSchedulesRemindersAndResumeClearsThem(int notifications, int lives, int[] ids)
    {
        Menu(shop =>
        {
            shop.notificationsEnabled = notifications;
            shop.currentLives = lives;
            // A countdown started now means the lives reminder falls a full refill time ahead.
            shop.currentLivesStartTime = DataController.CurrentTimeMillis;
        });
        Play.Run("pause");
        // The scheduled IDs are sorted before comparing, so their order does not matter.
        Assert.Equal(ids, AndroidNotifications.Scheduled.Select(n => n.Id).OrderBy(id => id));
        if (lives < GameConfig.MAX_LIVES_COUNT && notifications == 1)
            Assert.InRange((AndroidNotifications.Scheduled.Single(n => n.Id == 8).When - DateTime.UtcNow).TotalMinutes, 74, 75);
        // Resuming must cancel every reminder scheduled on pause.
        Play.Run("resume");
        Assert.Empty(AndroidNotifications.Scheduled);
    }
}
