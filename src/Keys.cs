/*
 * String key constants shared across the game. ScreenGameplay uses the first group as keys into
 * the ScreenManager's extras store (a ScrData), reading the chosen level, path and bonus flag
 * before play and writing the match result after it. The block under the PlayerPrefs heading uses
 * dotted "Player." names for saved player data such as coins, themes, offers, notifications and
 * lives.
 */
using UnityEngine;

public class Keys
{
    // GAMEPLAY
	public static string KEY_WIN = "win";
	/// <summary>
	/// Set true when the won arcade level is LevelHelper.LAST_LEVEL or when a bonus win cannot
	/// advance the bonus track; SetLose always writes false.
	/// </summary>
	public static string KEY_LASTLEVEL = "lastlvl"; // se o jogador concluiu o ultimo nivel
	/// <summary>
	/// Each win first writes false, then true only when the won level was the player's current one
	/// and progress advanced.
	/// </summary>
	public static string KEY_FIRST_WIN = "frstwin"; // the win moved the progress on
	/// <summary>
	/// Read as an int before play; the value -1 selects endless mode.
	/// </summary>
	public static string KEY_PLAYING_LEVEL = "pllvl";
    /// <summary>
    /// Written with AddInt in SetEndlessOver, holding the final endless score.
    /// </summary>
    public static string KEY_ENDLESS_SCORE = "arcscr";
    /// <summary>
    /// True after arcade and bonus results, false after an endless run ends.
    /// </summary>
    public static string KEY_ARCADE_MODE = "arcmod";
    /// <summary>
    /// Read as a bool; when the level is not -1 it chooses bonus over arcade UI and win handling.
    /// </summary>
    public static string KEY_BONUS_MODE = "bnsmod";
    /// <summary>
    /// Read as a string and passed with the level number to DataController.Load.
    /// </summary>
    public static string KEY_LEVEL_PATH = "bnspth";
    public static string KEY_RATESTARS = "rtstrs";
    public static string KEY_SOCIALLOGGED = "kscialg";

    // Animations
    public static string KEY_ENDLESSANIM = "kendlanim";
    public static string KEY_MULTIPLAYERANIM = "kmulanim";

    // Save version
    public static string KEY_SAVEVERSION = "keverzin";

    // Aviso de novidade
    public static string KEY_NOT_BONUS = "kenotbns";
    public static string KEY_NOT_ARCADE = "kenotacr";
    public static string KEY_NOT_ENDLESS = "kenotend";


    // -------------------
    // PlayerPrefs

    // Version
    public static string KEY_VERSION = "SaveVersion";
    
    // Player info
    public static string KEY_PLAYER_NAME = "Player.Name";
    public static string KEY_PLAYER_AVATAR = "Player.Avatar";
    public static string KEY_PLAYER_ELO = "Player.Elo";

    // Player tutorial check
    public static string KEY_PLAYER_TUTORIAL = "Player.Tutorial";

    // Player Consumables
        // Coins
    public static string KEY_COINS_VALUE = "Player.Coins";
        // Dark Theme
    public static string KEY_DARK_THEME_PURCHASED = "Player.DarkThemePurchased";
    public static string KEY_DARK_THEME_ENABLED = "Player.DarkThemeEnabled";

    //Shop lucky wheel spin
    public static string KEY_SHOP_LAST_LUCKY_WHEEL_ROTATION_TIME = "Player.LastLuckyWheelRotation";
    public static string KEY_SHOP_LAST_LUCKY_WHEEL_NOTIFICATION_TIME = "Player.LastLuckyWheelNotificationTime";

    //OfferBoxes
    public static string KEY_SPECIAL_OFFER_NOTIFICATIONS_GENERATED = "Player.SpecialOfferNotifications";
    public static string KEY_SPECIAL_OFFER_INIT_TIME = "Player.SpecialOfferInitTime";
    public static string KEY_SPECIAL_OFFER_1_PASSED = "Player.SpecialOffer1Passed";
    public static string KEY_SPECIAL_OFFER_2_PASSED = "Player.SpecialOffer2Passed";
    public static string KEY_SPECIAL_OFFER_3_PASSED = "Player.SpecialOffer3Passed";
    public static string KEY_SPECIAL_OFFER_4_PASSED = "Player.SpecialOffer4Passed";
    public static string KEY_SPECIAL_OFFER_NIGHT_PASSED = "Player.SpecialOfferNightPassed";
    public static string KEY_SPECIAL_OFFER_PURCHASED = "Player.SpecialOfferPurchased";
    public static string KEY_SPECIAL_OFFER_CURRENT_START_TIME = "Player.SpecialOfferStartTime";

    //Notifications enabled
    public static string KEY_NOTIFICATIONS_ENABLED = "Player.NotificationsEnabled";

    //Try Night Theme
    public static string KEY_TRY_NIGHT_THEME_PASSED = "Player.TryNightThemePassed";
    public static string KEY_TRY_NIGHT_THEME_START_TIME = "Player.TryNightThemeStartTime";
    public static string KEY_TRY_NIGHT_THEME_IN_PROGRESS = "Player.TryNightThemeInProgress";

    //Lives
    public static string KEY_LIVES_COUNT = "Player.CurrentLivesCount";
    public static string KEY_LIVES_START_TIME = "Player.CurrentLivesStartTime";
    public static string KEY_UNLIMITED_LIVES_START_TIME = "Player.UnlimitedLivesStartTime";
    public static string KEY_LIVES_LAST_ARCADE_LEVEL = "Player.LastArcadeLevel";

}
