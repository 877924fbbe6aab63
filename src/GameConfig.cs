using UnityEngine;


/// <summary>
/// Shared game constants; every *_MSEC and duration value is in milliseconds.
/// </summary>
public class GameConfig
{
    // Levels config
    public const int ENDLESS_UNLOCK_LEVEL = 16;
    public const int ENDLESS_TUTORIAL_POINTS = 50;
    public const int MULTIPLAYER_UNLOCK_LEVEL = 25;

    // Skip video rewards
    public const int SKIP_VIDEOREWARD_STAGE1 = 10;
    public const int SKIP_VIDEOREWARD_STAGE2 = 15;
    public const int SKIP_VIDEOREWARD_STAGE3 = 20;

    /// <summary>
    /// Static and not readonly, so any code can change these costs at runtime. The last two entries
    /// are equal.
    /// </summary>
    public static int[] reviveCost = new int[] { 100, 300, 500, 500 };

    // Special offers time config times in msec
    public const long LUCKY_WHEEL_DELTA_TIME_MSEC = 24 * 3600 * 1000L; // 1 day
    public const long SPECIAL_OFFER_1_DELTA_TIME_MSEC = 24 * 3600 * 1000L; // 1 day
    public const long SPECIAL_OFFER_2_DELTA_TIME_MSEC = 10 * 60 * 1000L; // 10 mins
    public const long SPECIAL_OFFER_3_DELTA_TIME_MSEC = 10 * 60 * 1000L; // 10 mins
    public const long SPECIAL_OFFER_4_DELTA_TIME_MSEC = 24 * 3600 * 1000L; // 1 day
    public const long SPECIAL_OFFER_5_DELTA_TIME_MSEC = 15 * 60 * 1000L; // 15 mins
    // Revive config
    public const int REVIVE_FROM_LEVEL = 8;
    public const int FIRST_WIN_REWARD = 15;
    public const int NEXT_WIN_REWARD = 1;
    public const int VIDEO_AD_REWARD_WIN = 200;
    public const int VIDEO_AD_REWARD_LOSE = 100;

    // Prices
    public const int LEVEL_SKIP_PRICE_1 = 500; // Ad Option
    public const int LEVEL_SKIP_PRICE_2 = 350; // Win Coins Option
    public const int LEVEL_TRY_NIGHT_THEME = 7;

    // Try Night theme shop button
    public const long TRY_NIGHT_THEME_DELTA_TIME_MSEC = 5 * 60 * 1000L; // 5 mins

    // Lives
    public const int MAX_LIVES_COUNT = 15;
    /// <summary>
    /// Refilling from 0 to MAX_LIVES_COUNT at this period takes 15 × 15 min = 225 min.
    /// </summary>
    public const long LIVES_REGENERATION_DELTA_TIME_MSEC = 15 * 60 * 1000L; // 15 mins
    /// <summary>
    /// 72 × 3,600,000 = 259,200,000 ms. The L keeps the product in long.
    /// </summary>
    public const long LIVES_UNLIMITED_DURATION = 72 * 60 * 60 * 1000L; // 72 h
    public const int LIVES_FOR_COINS = 5;
    public const int LIVES_FOR_VIDEO = 2;
    public const int LIVES_FROM_LEVEL = 10; // pick lives task levels
}
