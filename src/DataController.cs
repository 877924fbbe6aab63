using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// Static store of everything the game loads and saves. Shipped data (levels, colours, tutorials)
/// comes from Resources; the player's save is JSON under Application.persistentDataPath.
/// Times are milliseconds in DateTime ticks / 10000, as NetworkTools uses.
/// </summary>
public static class DataController
{
    public static PlayerData PlayerData;
    public static ShopData shopData;
    public static AnalyticsData AnalyticsData;
    public static GameColors GameColors;
    public static GameSettings GameSettings;
    public static Tutorials Tutorials;

    private static string dataPath;

    /// <summary>
    /// Shipped data: public fields, objects made by their constructors, and lists replaced rather
    /// than appended to the ones the constructors fill.
    /// </summary>
    private static readonly JsonSerializerSettings dataSettings = new JsonSerializerSettings
    {
        ObjectCreationHandling = ObjectCreationHandling.Replace
    };

    /// <summary>
    /// Saves: [Serializable] classes field by field, private fields included.
    /// </summary>
    private static readonly JsonSerializerSettings saveSettings = new JsonSerializerSettings
    {
        ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = false }
    };

    #region Load & Save

    public static void SetDataPath()
    {
        dataPath = Application.persistentDataPath;
    }

    public static void LoadColors()
    {
        GameColors = LoadData<GameColors>("Colors");
    }

    public static GameSettings LoadGameSettings()
    {
        return new GameSettings();
    }

    public static Tutorials LoadTutorials()
    {
        return LoadData<Tutorials>("Tutorials");
    }

    /// <summary>
    /// Level files are Data/Levels/[path][number].json, e.g. Levels/bonus_1/2; endless is -1.
    /// Returns null when the level does not exist.
    /// </summary>
    public static Level Load(int number, string path)
    {
        TextAsset asset = Resources.Load<TextAsset>("Levels/" + path + number);
        if (asset == null)
        {
            return null;
        }
        Level level = ScriptableObject.CreateInstance<Level>();
        JsonConvert.PopulateObject(asset.text, level, dataSettings);
        return level;
    }

    /// <summary>
    /// Player and shop data are new when there is no save yet. Lives regenerated while the game
    /// was closed are counted in straight away (see GetCurrentLives).
    /// </summary>
    public static void LoadPlayer()
    {
        PlayerData = ReadSave<PlayerData>("player.json") ?? new PlayerData();
        shopData = ReadSave<ShopData>("shop.json") ?? new ShopData();
        GetCurrentLives();
        SmartLocalization.LanguageManager.Instance.ChangeLanguage(PlayerData.GetLanguage());
    }

    public static void LoadAnalytics()
    {
        AnalyticsData = ReadSave<AnalyticsData>("analytics.json") ?? new AnalyticsData();
    }

    public static void SavePlayer()
    {
        WriteSave("player.json", PlayerData);
        WriteSave("shop.json", shopData);
    }

    public static void SaveAnalytics()
    {
        WriteSave("analytics.json", AnalyticsData);
    }

    public static void DeletePlayer()
    {
        File.Delete(Path.Combine(dataPath, "player.json"));
        File.Delete(Path.Combine(dataPath, "shop.json"));
        File.Delete(Path.Combine(dataPath, "analytics.json"));
        PlayerData = new PlayerData();
        shopData = new ShopData();
        AnalyticsData = new AnalyticsData();
    }

    private static T LoadData<T>(string name)
    {
        return JsonConvert.DeserializeObject<T>(Resources.Load<TextAsset>(name).text, dataSettings);
    }

    private static T ReadSave<T>(string file) where T : class
    {
        string filePath = Path.Combine(dataPath, file);
        if (!File.Exists(filePath))
        {
            return null;
        }
        return JsonConvert.DeserializeObject<T>(File.ReadAllText(filePath), saveSettings);
    }

    private static void WriteSave(string file, object data)
    {
        Directory.CreateDirectory(dataPath);
        File.WriteAllText(Path.Combine(dataPath, file), JsonConvert.SerializeObject(data, saveSettings));
    }

    #endregion

    #region Time

    public static long CurrentTimeMillis
    {
        get { return GetMillisFromDateTime(DateTime.Now); }
    }

    public static long GetMillisFromDateTime(DateTime dateTime)
    {
        return dateTime.Ticks / 10000;
    }

    /// <summary>
    /// [0] seconds, [1] minutes, [2] whole hours; a negative time counts as 0.
    /// </summary>
    public static int[] SplitTime(long millis)
    {
        long totalSeconds = Math.Max(0, millis) / 1000;
        return new int[] { (int)(totalSeconds % 60), (int)(totalSeconds / 60 % 60), (int)(totalSeconds / 3600) };
    }

    #endregion

    #region Lives

    /// <summary>
    /// A life comes back every LIVES_REGENERATION_DELTA_TIME_MSEC after currentLivesStartTime, up to
    /// MAX_LIVES_COUNT; the period starts when a life goes missing. Lives due while no countdown
    /// ran (game closed or paused) are stored here, all but the last one due: the lives countdown
    /// grants that one when it sees its end passed, and restarts the period (ScreenMain).
    /// </summary>
    public static int GetCurrentLives()
    {
        if (shopData.currentLives >= GameConfig.MAX_LIVES_COUNT)
        {
            return shopData.currentLives;
        }
        if (shopData.currentLivesStartTime == 0)
        {
            shopData.currentLivesStartTime = CurrentTimeMillis;
        }
        long due = (CurrentTimeMillis - shopData.currentLivesStartTime) / GameConfig.LIVES_REGENERATION_DELTA_TIME_MSEC;
        if (due > 1)
        {
            long added = Math.Min(due - 1, GameConfig.MAX_LIVES_COUNT - shopData.currentLives);
            shopData.currentLives += (int)added;
            shopData.currentLivesStartTime = shopData.currentLives == GameConfig.MAX_LIVES_COUNT
                ? 0L
                : shopData.currentLivesStartTime + added * GameConfig.LIVES_REGENERATION_DELTA_TIME_MSEC;
        }
        return shopData.currentLives;
    }

    public static int GetMissingLives()
    {
        return GameConfig.MAX_LIVES_COUNT - GetCurrentLives();
    }

    #endregion

    #region Offers & Wheel

    private static readonly long[] offerDeltas = new long[]
    {
        GameConfig.SPECIAL_OFFER_1_DELTA_TIME_MSEC,
        GameConfig.SPECIAL_OFFER_2_DELTA_TIME_MSEC,
        GameConfig.SPECIAL_OFFER_3_DELTA_TIME_MSEC,
        GameConfig.SPECIAL_OFFER_4_DELTA_TIME_MSEC,
        GameConfig.SPECIAL_OFFER_5_DELTA_TIME_MSEC
    };

    /// <summary>
    /// When the timed offers 0..3 fall due: offer 0 one SPECIAL_OFFER_1 period after the first
    /// start, each next one when the previous one's countdown would end.
    /// </summary>
    public static long[] GetOfferDatesInMillis()
    {
        long[] dates = new long[4];
        dates[0] = shopData.specialOfferInitTime + offerDeltas[0];
        for (int i = 1; i < dates.Length; i++)
        {
            dates[i] = dates[i - 1] + offerDeltas[i - 1];
        }
        return dates;
    }

    /// <summary>
    /// -1 for none, 0..3 for the latest timed offer that is due and not yet shown or still counting
    /// down, 4 for the night theme offer after a trial that ended unbought. None once any offer was
    /// bought.
    /// </summary>
    public static int SpecialOfferToShowInGame()
    {
        if (shopData.specialOfferPurchased == 1)
        {
            return -1;
        }
        long now = CurrentTimeMillis;
        if (shopData.tryNightThemePassed == 1 && shopData.darkThemePurchased == 0 && shopData.tryNightThemeInProgress == 0
            && (shopData.specialOfferNightPassed == 0 || now < shopData.specialOfferCurrentStartTime + offerDeltas[4]))
        {
            return 4;
        }
        long[] dates = GetOfferDatesInMillis();
        int[] passed = new int[] { shopData.specialOffer1Passed, shopData.specialOffer2Passed, shopData.specialOffer3Passed, shopData.specialOffer4Passed };
        for (int i = dates.Length - 1; i >= 0; i--)
        {
            if (now >= dates[i])
            {
                if (passed[i] == 0 || now < shopData.specialOfferCurrentStartTime + offerDeltas[i])
                {
                    return i;
                }
                return -1;
            }
        }
        return -1;
    }

    /// <summary>
    /// The free spin is once a calendar day (ShopWindow.CanShowLuckyWheel): the next one is due at
    /// the midnight after the last spin.
    /// </summary>
    public static long GetWheelDateInMillis()
    {
        return GetMillisFromDateTime(new DateTime(shopData.lastLuckyWheelRotationTime * 10000).Date.AddDays(1));
    }

    #endregion
}
