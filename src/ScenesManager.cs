/*
 * Acts as the app-level controller that persists across scenes. A single instance survives scene
 * loads, loads saved data and starts the services at startup, and switches scenes by build index.
 * When the app is paused it schedules local Android notifications for full lives, the lucky wheel
 * and special offers. On resume it clears those notifications, counts sessions and decides whether
 * a special offer button should appear, deferring it through a coroutine until the main menu is
 * showing. The static shouldShowNotificationForOffer links both paths: the deferral sets it while
 * waiting and the offer scheduler reads it on the next pause. It also runs the timed night-theme
 * trial, then a purchase dialog and a renewed night offer, and opens the buy-lives dialog when
 * lives run out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScenesManager : MonoBehaviour
{
    /// <summary>
    /// Each value is cast to an int and passed to SceneManager.LoadScene in ChangeScene, so Main,
    /// NetworkGame and MultiplayerBot must sit at build indices 0, 1 and 2.
    /// </summary>
    public enum SceneName
    {
        Main,
        NetworkGame,
        MultiplayerBot
    }

    /// <summary>
    /// The int values are used as the Android notification IDs, so each kind has its own ID.
    /// SpecialOffer1 to SpecialOffer4 (3 to 6) correspond to offer indexes 0 to 3 in
    /// ScheduleSpecialOfferNotifications.
    /// </summary>
    public enum NotificationType
    {
        ThreeDayReminder = 1,
        FiveDayReminder = 2,
        SpecialOffer1 = 3,
        SpecialOffer2 = 4,
        SpecialOffer3 = 5,
        SpecialOffer4 = 6,
        LuckyWheel = 7,
        LifeRestore = 8,
    }
    
    /// <summary>
    /// Set by the first Awake; any later copy destroys itself, so this keeps pointing at that first
    /// object.
    /// </summary>
    public static ScenesManager Instance;
    public Analytics analytics;

    //Menu scene
    private int extraSceneData = 0;
    public IAPurchaser inappController;

    //Data
    private long pauseTimeTicks = DateTime.MinValue.Ticks;
    /// <summary>
    /// Set by ChangeScene before loading. It is read on resume and by the offer deferral to tell
    /// whether the main scene is up.
    /// </summary>
    public SceneName activeScene;
    private bool firstInit = true;

    public GameObject isRootedWarning;

    public GameObject resetBtn;

    /// <summary>
    /// Read-only view of the value stored by SetExtraData. It lives on this persistent object and
    /// is never cleared here, so it survives the scene change and stays until overwritten.
    /// </summary>
    public int ExtraSceneData
    {
        get { return extraSceneData; }
    }
    
    /// <summary>
    /// Offer index last passed to SpecialOfferSelector, which can be -1 when the deferral finds
    /// nothing due.
    /// </summary>
    public static int specialOfferToShowID = -1;
    
    /// <summary>
    /// Offer index a running deferral is waiting to show, or -1. While it is 0 to 3, that offer's
    /// notification is scheduled 5 seconds out regardless of its date; while it is 4, no offer
    /// notification is scheduled.
    /// </summary>
    private static int shouldShowNotificationForOffer = -1;

    /// <summary>
    /// The tracked deferral coroutine. It is not set to null when the coroutine finishes, so the
    /// resume path starts no new one until a pause clears it.
    /// </summary>
    private Coroutine specialOfferMenuDelayer = null;
    
    private static int shouldShowNotificationForWheel = -1;

    private void Awake()
    {
        // A copy arriving with a reloaded scene is removed at once, before it can touch the reset
        // button or the shared state below.
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        
        resetBtn.SetActive(false);
        
        Instance = this;
        DontDestroyOnLoad(gameObject);
        Application.targetFrameRate = 60;
        
        // Doubles the requested size of the temporary allocator after logging the old one; for
        // example, a 4 MB allocator would be requested at 8 MB.
        var tempAllocatorSize = Profiler.GetTempAllocatorSize();
        Debug.Log("Old size" + tempAllocatorSize);
        Profiler.SetTempAllocatorRequestedSize(tempAllocatorSize * 2);

        // Turns on tween recycling and safe mode and reserves room for 200 tweeners and 10
        // sequences.
        DOTween.Init(true, true, LogBehaviour.Default).SetCapacity(200, 10);
        
        // Saved data is loaded before the encrypted prefs are set up. The stored version string is
        // then overwritten with the current bundle version on every launch.
        LoadData();
        ZPlayerPrefs.Initialize("YOUR_PREFS_PASSWORD", "YOUR_PREFS_SALT");
        ZPlayerPrefs.SetString(Keys.KEY_VERSION, Common.BundleVersion + "");
        SmartLocalization.LanguageManager.SetDontDestroyOnLoad();
        Playtomic.Initialize("ColorPin", "YOUR_PLAYTOMIC_PUBLIC_KEY", "http://leaderboards.example");
        
        UnityEngine.Screen.orientation = ScreenOrientation.Portrait;
    }
    
    private void Start()
    {
        //APPSFLYER SETUP
        AppsFlyer.setAppsFlyerKey ("YOUR_APPSFLYER_DEV_KEY");
        // Configures the attribution SDK with debug logging off, then starts it; the second init
        // argument names the object that receives its callbacks.
        AppsFlyer.setIsDebug(false);
        AppsFlyer.setAppID ("YOUR_APPSFLYER_APP_ID");
        AppsFlyer.init ("YOUR_APPSFLYER_DEV_KEY","AppsFlyerTrackerCallbacks");
        
        // Counts one session per launch; OnApplicationPause adds more for long absences.
        DataController.AnalyticsData.IncreaseSession();
        analytics.TrackInternetConnection();

        AdsController.Instance.Init();
        
        inappController.Init();
        NetworkTools.i.StartNetworkAndTimeCheck();
    }

    /// <summary>
    /// Unity passes true when the app goes to the background and false when it returns. Pause
    /// stamps the time and schedules notifications; resume clears them and picks an offer to show.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus) //def paused
        {
            SoundManager.Instance.StopMusicInstant();

            // Local-time ticks, so the resume branch can measure how long the app was away.
            pauseTimeTicks = DateTime.Now.Ticks;
            
            //Notifications
            if (DataController.shopData.notificationsEnabled == 1)
            {
                // Scheduled only when the player has notifications enabled. The resume branch
                // cancels everything, so each pause schedules a fresh set.
                ScheduleFullLivesNotification();
                ScheduleLuckyWheelNotifications();
                ScheduleSpecialOfferNotifications();
            }

            // A deferral still waiting for the main screen is dropped and the field cleared, so
            // the next resume may start a new one.
            if (specialOfferMenuDelayer != null)
            {
                StopCoroutine(specialOfferMenuDelayer);
            }
            specialOfferMenuDelayer = null;
        }
        else
        {
            // Returning from a full-screen ad raises this callback too. That return is not tracked
            // as a session, and the flag is reset so the next real resume is.
            if (!AdsController.IsAdOnScreen)
            {
                analytics.TrackSession();
            }
            else
            {
                AdsController.IsAdOnScreen = false;
            }

            // A resume more than 10 minutes after pausing counts as a new session; for example,
            // pausing at 12:00 and resuming at 12:15 gives 15 minutes. Before any pause the stamp
            // is DateTime.MinValue, which also yields a huge gap, so the inner check excludes that
            // case.
            if (TimeSpan.FromTicks(DateTime.Now.Ticks - pauseTimeTicks).TotalMinutes > 10)
            {
                if (pauseTimeTicks != DateTime.MinValue.Ticks)
                {
                    DataController.AnalyticsData.IncreaseSession();
                }
            }
            
            // Removes both pending and already displayed notifications, since they only serve
            // while the app is away.
            Area730.Notifications.AndroidNotifications.cancelAll();
            Area730.Notifications.AndroidNotifications.clearAll();
            
            // -1 means no offer is due.
            int offerToShow = DataController.SpecialOfferToShowInGame();
            
            // Offer 4 is the one requested by StartSpecialOfferNight and the buy-theme dialog. It
            // is held back while the night-theme trial runs.
            if (tryNightThemeInProgress && offerToShow == 4)
            {
                return;
            }
            
            if (offerToShow != -1 && DataController.shopData.specialOfferPurchased != 1)
            {
                if (activeScene == SceneName.Main)
                {
                    // Shown immediately only on the main screen of the main scene; in every other
                    // state a deferral waits for that state.
                    if (ScreenManager.currentScrType == ScreenManager.ScreenType.Main)
                    {
                        //ON MAIN
                        ScreenMain scrMain = ScreenManager.Instance.GetMainScreen;
                        Debug.Log("Offer resume: Som v menu " + offerToShow);
                        SpecialOfferSelector(offerToShow, scrMain);
                    }
                    else
                    {
                        Debug.Log("Offer resume: Main ale nie v menu" + offerToShow);
                        // Only one deferral is started. An existing one will show whatever offer
                        // is due when it reaches the menu, not necessarily offerToShow.
                        if (specialOfferMenuDelayer == null)
                        {
                            specialOfferMenuDelayer = StartCoroutine(SpecialOfferMenuDelayer(offerToShow));
                        }
                    }
                }
                else
                {
                    Debug.Log("Offer resume: ani main ani menu" + offerToShow);
                    if (specialOfferMenuDelayer == null)
                    {
                        specialOfferMenuDelayer = StartCoroutine(SpecialOfferMenuDelayer(offerToShow));
                    }
                }
            }
            else
            {
                Debug.Log("No need for special offer");
            }
        }
    }

    /// <summary>
    /// Waits until the main screen of the main scene is active, then until a screen object exists.
    /// It shows whatever offer is due at that moment, which may differ from offerID.
    /// </summary>
    IEnumerator SpecialOfferMenuDelayer(int offerID)
    {
        // Published so that a pause during the wait reschedules this offer's notification 5
        // seconds out, or none at all for offer 4.
        shouldShowNotificationForOffer = offerID;

        // The loop exits only once both hold: the main scene and the main screen.
        while (ScreenManager.currentScrType != ScreenManager.ScreenType.Main || activeScene != SceneName.Main)
        {
            // Polls the scene and screen state about seven times a second.
            yield return new WaitForSeconds(0.15f);
        }
        
        // Cleared as soon as the menu is reached, so later pauses schedule offer notifications by
        // their dates again.
        shouldShowNotificationForOffer = -1;
        
        // The main screen may still be building after the switch, so this waits frame by frame
        // until a screen object exists.
        while (ScreenManager.Instance.activeScreenObject == null)
        {
            yield return new WaitForEndOfFrame();
        }
        SpecialOfferSelector(DataController.SpecialOfferToShowInGame(), ScreenManager.Instance.GetMainScreen);
    }

    /// <summary>
    /// Shows the special offer button for indexes 0 to 4 and marks that offer as seen. Its start
    /// time is stamped only while its passed flag is 0, so repeat calls keep the original clock;
    /// for example, showing offer 2 twice stamps the time once. Any other index, such as -1, skips
    /// the switch but still updates specialOfferToShowID and saves.
    /// </summary>
    private void SpecialOfferSelector(int specialOfferID, ScreenMain scrMain)
    {
        if (DataController.shopData.specialOfferPurchased == 1)
        {
            return;
        }
        
        specialOfferToShowID = specialOfferID;
        
        switch (specialOfferID)
        {
            case 0:
                if (DataController.shopData.specialOffer1Passed == 0)
                {
                    DataController.shopData.specialOfferCurrentStartTime = DataController.CurrentTimeMillis;
                }
                ShopWindow.specialOffer = true;
                scrMain.ShowSpecialOfferButton(specialOfferID);
                DataController.shopData.specialOffer1Passed = 1;
                break;
            case 1:
                if (DataController.shopData.specialOffer2Passed == 0)
                {
                    DataController.shopData.specialOfferCurrentStartTime = DataController.CurrentTimeMillis;
                }
                ShopWindow.specialOffer = true;
                scrMain.ShowSpecialOfferButton(specialOfferID);
                DataController.shopData.specialOffer2Passed = 1;
                break;
            case 2:
                if (DataController.shopData.specialOffer3Passed == 0)
                {
                    DataController.shopData.specialOfferCurrentStartTime = DataController.CurrentTimeMillis;
                }
                ShopWindow.specialOffer = true;
                scrMain.ShowSpecialOfferButton(specialOfferID);
                DataController.shopData.specialOffer3Passed = 1;
                break;
            case 3:
                if (DataController.shopData.specialOffer4Passed == 0)
                {
                    DataController.shopData.specialOfferCurrentStartTime = DataController.CurrentTimeMillis;
                }
                ShopWindow.specialOffer = true;
                scrMain.ShowSpecialOfferButton(specialOfferID);
                DataController.shopData.specialOffer4Passed = 1;
                break;
            // Index 4 has its own passed flag. The buy-theme dialog resets it to 0, so this case
            // stamps a new start time after each trial.
            case 4:
                if (DataController.shopData.specialOfferNightPassed == 0)
                {
                    DataController.shopData.specialOfferCurrentStartTime = DataController.CurrentTimeMillis;
                }
                ShopWindow.specialOffer = true;
                scrMain.ShowSpecialOfferButton(specialOfferID);
                DataController.shopData.specialOfferNightPassed = 1;
                break;
                
        }
        // Saves on every call that gets past the purchase check, so the passed flags and start
        // time are persisted at once.
        DataController.SavePlayer();
    }

    public void QuitApp()
    {
        // The session is tracked before the app quits.
        analytics.TrackSession();
        Application.Quit();
    }
    
    public void SetExtraData(int data)
    {
        extraSceneData = data;
    }

    /// <summary>
    /// Lets the system decide screen sleep only in Main and keeps the screen on in the other
    /// scenes. Then it records the target and loads it by build index.
    /// </summary>
    public void ChangeScene(SceneName name)
    {
        if (name == SceneName.Main)
        {
            UnityEngine.Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
        else
        {
            UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        // Set before LoadScene, whose load finishes on a later frame, so this field changes before
        // the scene does.
        activeScene = name;
        SceneManager.LoadScene((int)name);
    }

    /// <summary>
    /// Wipes all Unity PlayerPrefs, then the player data handled by DataController.
    /// </summary>
    public void DeletePlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
        DataController.DeletePlayer();
    }

    /// <summary>
    /// Schedules one notification for the moment all lives have regenerated: the regeneration start
    /// plus one interval per missing life. For example, a start at 1,000,000 ms, 3 missing lives
    /// and a 600,000 ms interval give full lives at 2,800,000 ms; the delay is that minus now.
    /// Nothing is scheduled once that moment has passed.
    /// </summary>
    public static void ScheduleFullLivesNotification()
    {
        var fulllives = DataController.shopData.currentLivesStartTime + DataController.GetMissingLives() * GameConfig.LIVES_REGENERATION_DELTA_TIME_MSEC;
        if (DataController.CurrentTimeMillis < fulllives)
        {
            var builder = new Area730.Notifications.NotificationBuilder(
                (int)NotificationType.LifeRestore,
                "Color Pin",
                SmartLocalization.LanguageManager.Instance.GetTextValue("Notification.Lives"));

            builder.setTicker(SmartLocalization.LanguageManager.Instance.GetTextValue("Notification.Lives"))
                .setDefaults((int)Area730.Notifications.AndroidNotifications.NotificationDefaults.Vibration)
                .setDelay(fulllives - DataController.CurrentTimeMillis)
                .setAutoCancel(true)
                .setSmallIcon("ic_notification_white")
                .setLargeIcon("ic_notification");

            var notification = builder.build();
    
            Area730.Notifications.AndroidNotifications.scheduleNotification(notification);
        }
        else
        {
            Debug.Log("Life notif OLD");
        }
    }
    
    public static void ScheduleLuckyWheelNotifications()
    {
        // A fresh Random picks the body on each call. Next(0, 100) returns 0 to 99, so 51 to 99
        // (49 values) choose Lucky1 and 0 to 50 (51 values) choose Lucky2.
        System.Random random = new System.Random();
        long wheelNext = DataController.GetWheelDateInMillis();
        string wheelBody = random.Next(0, 100) > 50 ? SmartLocalization.LanguageManager.Instance.GetTextValue("Notification.Lucky1") : SmartLocalization.LanguageManager.Instance.GetTextValue("Notification.Lucky2");
            
        
        // Scheduled only while the next wheel time is still ahead, with the remaining milliseconds
        // as the delay.
        if (DataController.CurrentTimeMillis < wheelNext)
        {
            var builder = new Area730.Notifications.NotificationBuilder(
                (int)NotificationType.LuckyWheel,
                "Color Pin",
                wheelBody);

            builder.setTicker(wheelBody)
                .setDefaults((int)Area730.Notifications.AndroidNotifications.NotificationDefaults.Vibration)
                .setDelay(wheelNext - DataController.CurrentTimeMillis)
                .setAutoCancel(true)
                .setSmallIcon("ic_notification_white")
                .setLargeIcon("ic_notification");

            var notification = builder.build();
    
            Area730.Notifications.AndroidNotifications.scheduleNotification(notification);
        }
        else
        {
            Debug.Log("Lucky spin notif OLD");
        }
    }
    
    /// <summary>
    /// Schedules up to four offer notifications, one per entry 0 to 3 of GetOfferDatesInMillis,
    /// which must hold at least four dates. Each is scheduled if its date is still ahead, or if a
    /// deferral is waiting on that offer. Nothing is scheduled after a purchase or while offer 4 is
    /// pending.
    /// </summary>
    public static void ScheduleSpecialOfferNotifications()
    {
        if (DataController.shopData.specialOfferPurchased == 1)	
        {	
            return;	
        }		

        if (shouldShowNotificationForOffer == 4)	
        {	
            return;	
        }	
        	
        // All four texts are looked up, even when some notifications end up skipped.
        string text1 = SmartLocalization.LanguageManager.Instance.GetTextValue("Notification.Offer1");
        string text2 = SmartLocalization.LanguageManager.Instance.GetTextValue("Notification.Offer2");
        string text3 = SmartLocalization.LanguageManager.Instance.GetTextValue("Notification.Offer3");
        string text4 = SmartLocalization.LanguageManager.Instance.GetTextValue("Notification.Offer4");
            
        var offerDates = DataController.GetOfferDatesInMillis();
        // For example, a date 10 minutes ahead with nothing pending gives a 600,000 ms delay. With
        // shouldShowNotificationForOffer at 0 the delay is 5000 ms, even if the date has passed.
        if (DataController.CurrentTimeMillis < offerDates[0] || shouldShowNotificationForOffer == 0)
        { 
            var builder = new Area730.Notifications.NotificationBuilder(
                (int)NotificationType.SpecialOffer1,
                "Color Pin",
                text1);

            builder.setTicker(text1)
                .setDefaults((int)Area730.Notifications.AndroidNotifications.NotificationDefaults.Vibration)
                .setDelay((long)(shouldShowNotificationForOffer == 0 ? 5000 :  offerDates[0] - DataController.CurrentTimeMillis))
                .setAutoCancel(true)
                .setSmallIcon("ic_notification_white")
                .setLargeIcon("ic_notification");

            var notification = builder.build();
    
            Area730.Notifications.AndroidNotifications.scheduleNotification(notification);
        }
        else
        {
            Debug.Log("Offer 1 notif is OLD");
        }
            

        if (DataController.CurrentTimeMillis < offerDates[1] || shouldShowNotificationForOffer == 1)
        {
            var builder = new Area730.Notifications.NotificationBuilder(
                (int)NotificationType.SpecialOffer2,
                "Color Pin",
                text2);

            builder.setTicker(text2)
                .setDefaults((int)Area730.Notifications.AndroidNotifications.NotificationDefaults.Vibration)
                .setDelay((long)(shouldShowNotificationForOffer == 1 ? 5000 :  offerDates[1] - DataController.CurrentTimeMillis))
                .setAutoCancel(true)
                .setSmallIcon("ic_notification_white")
                .setLargeIcon("ic_notification");

            var notification = builder.build();

            Area730.Notifications.AndroidNotifications.scheduleNotification(notification);
        }
        else
        {
            Debug.Log("Offer 2 notif is OLD");
        }

        if (DataController.CurrentTimeMillis < offerDates[2] || shouldShowNotificationForOffer == 2)
        {
            var builder = new Area730.Notifications.NotificationBuilder(
                (int)NotificationType.SpecialOffer3,
                "Color Pin",
                text3);

            builder.setTicker(text3)
                .setDefaults((int)Area730.Notifications.AndroidNotifications.NotificationDefaults.Vibration)
                .setDelay((long)(shouldShowNotificationForOffer == 2 ? 5000 :  offerDates[2] - DataController.CurrentTimeMillis))
                .setAutoCancel(true)
                .setSmallIcon("ic_notification_white")
                .setLargeIcon("ic_notification");

            var notification = builder.build();

            Area730.Notifications.AndroidNotifications.scheduleNotification(notification);
        }
        else
        {
            Debug.Log("Offer 3 notif is OLD");
        }

        // Indexes 1 to 3 repeat the date-or-pending rule of index 0 with their own notification
        // type and text.
        if (DataController.CurrentTimeMillis < offerDates[3] || shouldShowNotificationForOffer == 3)
        {
            var builder = new Area730.Notifications.NotificationBuilder(
                (int)NotificationType.SpecialOffer4,
                "Color Pin",
                text4);

            builder.setTicker(text4)
                .setDefaults((int)Area730.Notifications.AndroidNotifications.NotificationDefaults.Vibration)
                .setDelay((long)(shouldShowNotificationForOffer == 3 ? 5000 :  offerDates[3] - DataController.CurrentTimeMillis))
                .setAutoCancel(true)
                .setSmallIcon("ic_notification_white")
                .setLargeIcon("ic_notification");

            var notification = builder.build();

            Area730.Notifications.AndroidNotifications.scheduleNotification(notification);
        }
        else
        {
            Debug.Log("Offer 4 notif is OLD");
        }
    }
    /// <summary>
    /// Schedules two reminders at 13:30 local time, a number of days ahead chosen by today's
    /// weekday in the table below.
    /// </summary>
    public static void ScheduleLocalNotification()
    {
        TimeSpan timeTomorrow;
        TimeSpan timeAfterTomorrow;
        switch (DateTime.Now.DayOfWeek)
        {
            case DayOfWeek.Sunday:
                timeTomorrow = new TimeSpan(3, 0, 0, 0);
                timeAfterTomorrow = new TimeSpan(4, 0, 0, 0);
                break;
            case DayOfWeek.Monday:
                timeTomorrow = new TimeSpan(3, 0, 0, 0);
                timeAfterTomorrow = new TimeSpan(7, 0, 0, 0);
                break;
            case DayOfWeek.Tuesday:
                timeTomorrow = new TimeSpan(2, 0, 0, 0);
                timeAfterTomorrow = new TimeSpan(6, 0, 0, 0);
                break;
            case DayOfWeek.Wednesday:
                timeTomorrow = new TimeSpan(5, 0, 0, 0);
                timeAfterTomorrow = new TimeSpan(7, 0, 0, 0);
                break;
            case DayOfWeek.Thursday:
                timeTomorrow = new TimeSpan(4, 0, 0, 0);
                timeAfterTomorrow = new TimeSpan(5, 0, 0, 0);
                break;
            case DayOfWeek.Friday:
                timeTomorrow = new TimeSpan(3, 0, 0, 0);
                timeAfterTomorrow = new TimeSpan(5, 0, 0, 0);
                break;
            case DayOfWeek.Saturday:
                timeTomorrow = new TimeSpan(3, 0, 0, 0);
                timeAfterTomorrow = new TimeSpan(5, 0, 0, 0);
                break;
                default:
                    timeTomorrow = new TimeSpan();
                    timeAfterTomorrow = new TimeSpan();    
                break;
        }
        
        string text1 = SmartLocalization.LanguageManager.Instance.GetTextValue("Notification.Body1");
        string text2 = SmartLocalization.LanguageManager.Instance.GetTextValue("Notification.Body2");
        // Time from now to 13:30 today, negative after 13:30. For example, on Tuesday at 10:00
        // this adds 3.5 hours: the first reminder lands on Thursday 13:30 and the second on Monday
        // 13:30.
        TimeSpan timeToAdd = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 13, 30, 0) - DateTime.Now;
        
        timeTomorrow += timeToAdd;
        timeAfterTomorrow += timeToAdd;
            
        var builder1 = new Area730.Notifications.NotificationBuilder(
            (int)NotificationType.ThreeDayReminder,
            "Color Pin",
            text1);

        builder1.setTicker(text1)
            .setDefaults((int)Area730.Notifications.AndroidNotifications.NotificationDefaults.Vibration)
            .setDelay(timeTomorrow)
            .setAutoCancel(true)
            .setSmallIcon("ic_notification_white")
            .setLargeIcon("ic_notification");

        var notification1 = builder1.build();
    
        Area730.Notifications.AndroidNotifications.scheduleNotification(notification1);
        
        var builder2 = new Area730.Notifications.NotificationBuilder(
            (int)NotificationType.FiveDayReminder,
            "Color Pin",
            text2);

        builder2.setTicker(text2)
            .setDefaults((int)Area730.Notifications.AndroidNotifications.NotificationDefaults.Vibration)
            .setDelay(timeAfterTomorrow)
            .setAutoCancel(true)
            .setSmallIcon("ic_notification_white")
            .setLargeIcon("ic_notification");

        var notification2 = builder2.build();
    
        Area730.Notifications.AndroidNotifications.scheduleNotification(notification2);
    }

    /// <summary>
    /// Loads colors and sets the data path first. Each data set is then loaded only if it is still
    /// null, so repeat calls keep what is already in memory.
    /// </summary>
    private void LoadData()
    {
        DataController.LoadColors();
        DataController.SetDataPath();
        if (DataController.GameSettings == null)
        {
            DataController.GameSettings = DataController.LoadGameSettings();
        }
        if (DataController.PlayerData == null)
        {
            DataController.LoadPlayer();
        }
        if (DataController.AnalyticsData == null)
        {
            DataController.LoadAnalytics();
        }
        if (DataController.Tutorials == null)
        {
            DataController.Tutorials = DataController.LoadTutorials();
        }
    }

    /// <summary>
    /// Devices reporting 128 MB or less of graphics memory drop the top mip level, so textures load
    /// at half resolution; all others get full resolution.
    /// </summary>
    private void SetQuality()
    {
        if (SystemInfo.graphicsMemorySize <= 128)
        {
            QualitySettings.masterTextureLimit = 1;
        }
        else
        {
            QualitySettings.masterTextureLimit = 0;
        }
    }

    /// <summary>
    /// Set by TryNightThemeStart; cleared when the trial coroutine begins a trial that still has
    /// time left.
    /// </summary>
    public static bool shouldShowTryNightTheme = false;

    /// <summary>
    /// Backed by saved shop data rather than a field, so it survives restarts, and every set saves
    /// the player at once.
    /// </summary>
    public static bool tryNightThemeInProgress
    {
        get
        {
            return DataController.shopData.tryNightThemeInProgress == 1;
        }
        set
        {
            if (value)
            {
                DataController.shopData.tryNightThemeInProgress = 1;
            }
            else
            {
                DataController.shopData.tryNightThemeInProgress = 0;
            }
            DataController.SavePlayer();
        }
    }

    /// <summary>
    /// Static handle stored by StartNightThemeCoroutine and cleared by StopNightThemeCoroutine.
    /// </summary>
    public static Coroutine tryNightThemeCoroutine = null;
    
    public void TryNightThemeStart()
    {
        shouldShowTryNightTheme = true;
    }

    public void StartNightThemeCoroutine()
    {
        tryNightThemeCoroutine = StartCoroutine(TryNightThemeCoroutine());
    }

    public void StopNightThemeCoroutine()
    {
        if (tryNightThemeCoroutine != null)
        {
            StopCoroutine(tryNightThemeCoroutine);
            tryNightThemeCoroutine = null;
        }
    }
    
    public IEnumerator TryNightThemeCoroutine()
    {
        Debug.Log("TRY NIGHT THEME COROUTINE");
        // Only the first run stamps the start. Later runs, such as after a restart, reuse the
        // saved start so the five minutes are not reset.
        if (DataController.shopData.tryNightThemePassed == 0)
        {
            DataController.shopData.tryNightThemeStartTime = DataController.CurrentTimeMillis;
            DataController.SavePlayer();
        }
        
        long endTime = DataController.shopData.tryNightThemeStartTime + 300000; //5mins
        // A trial started 2 minutes ago has 3 minutes left and enters this branch; one started 6
        // minutes ago goes to the else branch and ends at once.
        if (endTime > DataController.CurrentTimeMillis)
        {
            shouldShowTryNightTheme = false;
            tryNightThemeInProgress = true;
            
            // The pulse plays only if the trial has not passed: 16 loops of 0.9 s, about 14.4 s,
            // after which the scale returns to one.
            ScreenManager.Instance.GetMainScreen.ShowNightThemeButton(() =>
            {
                var pos = ScreenManager.Instance.GetMainScreen.darkSwitchBtn.localPosition;
                
                if (DataController.shopData.tryNightThemePassed == 0)
                {
                    ScreenManager.Instance.GetMainScreen.darkSwitchBtn.DOScale(new Vector3(1.06f,0.94f,1), 0.9f).SetLoops(16).OnComplete(() =>
                    {
                        ScreenManager.Instance.GetMainScreen.darkSwitchBtn.localScale = Vector3.one;
                    });
                }
            });
            // On a first trial, switches the toggle to its night state and opens the popup with
            // its background.
            if (DataController.shopData.tryNightThemePassed == 0)
            {
                ScreenManager.Instance.GetMainScreen.darkSwitchBtnDay.SetActive(false);
                ScreenManager.Instance.GetMainScreen.darkSwitchBtnNight.SetActive(true);
                ScreenManager.Instance.GetMainScreen.tryNightThemePopup.SetActive(true);
                ScreenManager.Instance.GetMainScreen.tryNightThemeBG.SetActive(true);
            }
            
            var timeLeft = DataController.SplitTime(endTime - DataController.CurrentTimeMillis);
            
            ScreenManager.Instance.GetMainScreen.tryNightThemeCountDownText.transform.parent.gameObject.SetActive(true);
            // Formats indexes 1 and 0 of SplitTime's result as two-digit fields joined by a colon.
            ScreenManager.Instance.GetMainScreen.tryNightThemeCountDownText.text = String.Format("{0:00}:{1:00}", timeLeft[1], timeLeft[0]);
            
            // Waits for the player to enable the dark theme; a trial already marked passed skips
            // the wait.
            while (DataController.shopData.darkThemeEnabled == 0 && DataController.shopData.tryNightThemePassed == 0)
            {
                yield return new WaitForEndOfFrame();
            }
            
            // On a first trial, the five minutes restart when the dark theme is turned on, not
            // when the button appeared.
            if (DataController.shopData.tryNightThemePassed == 0)
            {
                DataController.shopData.tryNightThemeStartTime = DataController.CurrentTimeMillis;
            }
            endTime = DataController.shopData.tryNightThemeStartTime + 300000; //5mins
            DataController.shopData.tryNightThemePassed = 1;
            DataController.SavePlayer();
            
            // Keeps running while time is left or the game screen is active, so the trial does not
            // end mid-game. The countdown refreshes about three times a second.
            while (endTime > DataController.CurrentTimeMillis || ScreenManager.Instance.activeScreen == ScreenManager.ScreenType.Game)
            {
                timeLeft = DataController.SplitTime(endTime - DataController.CurrentTimeMillis);
                ScreenManager.Instance.GetMainScreen.tryNightThemeCountDownText.text = String.Format("{0:00}:{1:00}", timeLeft[1], timeLeft[0]);
                yield return new WaitForSeconds(0.33f);
                
                Debug.Log("Active screen: " + ScreenManager.Instance.activeScreen);
            }
            Debug.Log("Hide try night theme");
            // Teardown: hide the button, force the day theme and reload it, report to analytics,
            // hide the popup parts, clear the trial flag and queue the buy dialog.
            ScreenManager.Instance.GetMainScreen.HideNightThemeButton();
            DataController.shopData.darkThemeEnabled = 0;
            ScreenManager.Instance.darkThemeMenuController.ReloadTheme();
            Instance.analytics.TrackNightTheme();

            ScreenManager.Instance.GetMainScreen.tryNightThemePopup.SetActive(false);
            ScreenManager.Instance.GetMainScreen.tryNightThemeBG.SetActive(false);
            ScreenManager.Instance.GetMainScreen.tryNightThemeCountDownText.transform.parent.gameObject.SetActive(false);

            tryNightThemeInProgress = false;
            ShowBuyThemeDialog();
        }
        else
        {
            // The trial ran out while the app was away. It is marked passed and torn down the same
            // way without being shown.
            DataController.shopData.tryNightThemePassed = 1;

            Debug.Log("Hide try night theme - trial already invalid");
            ScreenManager.Instance.GetMainScreen.HideNightThemeButton();
            DataController.shopData.darkThemeEnabled = 0;
            ScreenManager.Instance.darkThemeMenuController.ReloadTheme();
            
            Instance.analytics.TrackNightTheme();
            
            ScreenManager.Instance.GetMainScreen.tryNightThemePopup.SetActive(false);
            ScreenManager.Instance.GetMainScreen.tryNightThemeBG.SetActive(false);
            ScreenManager.Instance.GetMainScreen.tryNightThemeCountDownText.transform.parent.gameObject.SetActive(false);

            tryNightThemeInProgress = false;
            ShowBuyThemeDialog();
        }

        // Persists the passed flag and theme reset for both branches.
        DataController.SavePlayer();
    }
    
    /// <summary>
    /// Set to true whenever the buy-theme dialog closes, whatever the answer.
    /// </summary>
    public static bool startSpecialOfferNight = false;

    /// <summary>
    /// Replaces any deferral with one that waits for the main menu and then shows what is due.
    /// </summary>
    public void StartSpecialOfferNight()
    {
        if (specialOfferMenuDelayer != null)
        {
            StopCoroutine(specialOfferMenuDelayer);
        }
        specialOfferMenuDelayer = StartCoroutine(SpecialOfferMenuDelayer(4));
    }
    
    private Coroutine showBuyThemeDialogCoroutine = null;

    /// <summary>
    /// Stopping a previous run first keeps at most one buy-theme dialog waiting through this field.
    /// </summary>
    void ShowBuyThemeDialog()
    {
        if (showBuyThemeDialogCoroutine != null)
        {
            StopCoroutine(showBuyThemeDialogCoroutine);
        }
        showBuyThemeDialogCoroutine = StartCoroutine(ShowBuyThemeDialogCoroutine());    
    }
    
    IEnumerator ShowBuyThemeDialogCoroutine()
    {
        // Result-screen input stays locked from here until the dialog's callback runs.
        ScreenResult.inputLock = true;
        // Waits for any open dialog to close, then 0.55 s more, before showing this one.
        while (DialogController.IS_THERE_DIALOG)
        {
            yield return new WaitForEndOfFrame();
        }
        
        yield return new WaitForSeconds(0.55f);
        
        Debug.Log("Show Night Theme Dialog");
        ScreenManager.Instance.dialogController.ShowText(
            (result) =>
            {
                startSpecialOfferNight = true;
                ScreenResult.inputLock = false;
                
                // A yes opens the shop from the result screen or the special offer from the main
                // screen; on other screens nothing extra happens.
                if (result == BaseDialog.ResultState.Positive)
                {
                    if (ScreenManager.Instance.activeScreen == ScreenManager.ScreenType.Result)
                    {
                        ((ScreenResult)ScreenManager.Instance.activeScreenObject).OnShowShopClicked();
                    }
                    else if (ScreenManager.Instance.activeScreen == ScreenManager.ScreenType.Main)
                    {
                        ScreenManager.Instance.GetMainScreen.OnSpecialOfferClicked();
                    }
                }
                else
                {
                    //No
                    ScreenManager.Instance.GetMainScreen.ShowNightThemeButton();
                }
                
                if (specialOfferMenuDelayer != null)
                {
                    StopCoroutine(specialOfferMenuDelayer);
                }
                
                // Resetting the night passed flag makes SpecialOfferSelector stamp a new start
                // time when the new deferral shows offer 4.
                DataController.shopData.specialOfferNightPassed = 0;
                specialOfferMenuDelayer = StartCoroutine(SpecialOfferMenuDelayer(4));
                
                DataController.SavePlayer();

                ScreenManager.Instance.GetMainScreen.ShowNightThemeButton();
                var shopScreen = ScreenManager.Instance.GetMainScreen.subScreens.GetScreenShop;
                // Offer indexes map to shop items by adding 3; for example, offer 4 selects item
                // value 7, and -1 would give 2.
                shopScreen.GetWindow.ShowSpecialItem((ShopWindow.SpecialItem)(DataController.SpecialOfferToShowInGame() + 3));
            },
            BaseDialog.ResultState.Negative,
            SmartLocalization.LanguageManager.Instance.GetTextValue("Menu.NightTheme"),
            SmartLocalization.LanguageManager.Instance.GetTextValue("Menu.KeepNightTheme"));
    }
    
    /// <summary>
    /// Ponuka na kupu zivotov pri nule
    /// </summary>
    public bool ShowBuyLivesDialog(bool forceShowDialog = false)
    {
        // A forced call always opens the dialog, and the result still reports whether lives are
        // out. For example, forced with 3 lives it opens the dialog and returns false.
        if (forceShowDialog)
        {
            StartCoroutine(ShowBuyLivesDialogCoroutine());
        }
        
        // True only with zero lives after the unlimited-lives window: start time plus 259,200,000
        // ms (72 hours) must lie before now. The inner check keeps a forced call from opening a
        // second dialog.
        if (DataController.shopData.currentLives == 0 && DataController.shopData.unlimitedLivesStartTime + 259200000L < DataController.CurrentTimeMillis)
        {
            if (!forceShowDialog)
            {
                StartCoroutine(ShowBuyLivesDialogCoroutine());
            }
            return true;
        }
        return false;
    }

    IEnumerator ShowBuyLivesDialogCoroutine()
    {
        yield return new WaitForEndOfFrame();
     
        ScreenManager.Instance.dialogController.ShowBuyLives(
            (result) =>
            {
                // Input is unlocked for every result, including Negative, which adds no lives.
                ScreenResult.inputLock = false;
                switch (result)
                {
                    case BaseDialog.ResultState.Lives_Video:
                        ScreenManager.Instance.AddLife(GameConfig.LIVES_FOR_VIDEO);
                        break;
                    case BaseDialog.ResultState.Lives_Coins:
                        // The 700-coin cost is deducted in this callback, before the lives are
                        // added.
                        DataController.shopData.coins -= 700;
                        ScreenManager.Instance.AddLife(GameConfig.LIVES_FOR_COINS);
                        break;
                    case BaseDialog.ResultState.Lives_Inapp:
                        ScreenManager.Instance.AddLife(-1);
                        break;
                }
                // Indicators are refreshed and the player saved after every result.
                ScreenManager.Instance.activeScreenObject.ReloadCoinsAndLivesIndicator();
                DataController.SavePlayer();
            },
            BaseDialog.ResultState.Negative);
    }
}
