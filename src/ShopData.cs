using System;

/// <summary>
/// Consumables, lives, offers and shop timers of the player. Flags are 0 or 1 and times are
/// DataController milliseconds, 0 meaning never; the matching PlayerPrefs names are the
/// "Player.*" keys in Keys.
/// </summary>
[Serializable]
public class ShopData
{
    public int coins;

    public int currentLives;
    public long currentLivesStartTime;
    public long unlimitedLivesStartTime;

    public int notificationsEnabled;

    public int darkThemeEnabled;
    public int darkThemePurchased;
    public int tryNightThemeInProgress;
    public int tryNightThemePassed;
    public long tryNightThemeStartTime;

    /// <summary>
    /// First start of the game; the timed offers' dates count from it.
    /// </summary>
    public long specialOfferInitTime;
    public int specialOfferPurchased;
    public int specialOffer1Passed;
    public int specialOffer2Passed;
    public int specialOffer3Passed;
    public int specialOffer4Passed;
    public int specialOfferNightPassed;
    public long specialOfferCurrentStartTime;

    public long lastLuckyWheelRotationTime;

    /// <summary>
    /// A new player has full lives and notifications on.
    /// </summary>
    public ShopData()
    {
        currentLives = GameConfig.MAX_LIVES_COUNT;
        notificationsEnabled = 1;
        specialOfferInitTime = DataController.CurrentTimeMillis;
    }
}
