/*
 * Holds the serialized screens, switches between them, and routes rewarded-video, purchase and
 * lives events to the one on display. Instance is set in Awake, and Start hides every screen
 * before picking the first one: a first session opens the game screen on the saved level, while
 * later sessions open the main screen. changeScreen pauses heavy ad and network work for the game
 * screen and resumes it for the others. ChangeScreenAnimation then hides the current screen,
 * records it as prevScreen and shows the new one.
 */
using System;
using System.Collections;
using Heyzap;
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
	public Analytics analytics
	{
		get
		{
			return ScenesManager.Instance.analytics;
		}
	}

	public static ScreenManager Instance { get; private set; }

	public ScreenManager.ScreenType activeScreen
	{
		get
		{
			return this.activeScreenObject.getScreenType();
		}
	}

	public ScreenManager.ScreenType PrevScreen
	{
		get
		{
			return this.prevScreen;
		}
	}

	public ScreenMain GetMainScreen
	{
		get
		{
			// Requires the main screen to be the first entry in the screens array.
			return (ScreenMain)this.screens[0];
		}
	}

	private void Awake()
	{
		ScreenManager.Instance = this;
		// Registers this manager with the purchase controller so purchase results can reach it.
		ScenesManager.Instance.inappController.manager = ScreenManager.Instance;
	}

	private void Start()
	{
		foreach (Screen screen in this.screens)
		{
			screen.gameObject.SetActive(false);
		}
		this.extras = new ScrData();
		this.prevScreen = ScreenManager.ScreenType.None;
		this.mainScreenItem = SubScreenController.Item.Arcade;
		// A SessionCounter of 1 marks the first session: the sign-in result is tracked, and the
		// game screen is shown instead of the main one.
		if (DataController.AnalyticsData.SessionCounter == 1)
		{
			GameServicesController.Instance.Login(new Action<bool>(this.OnSocialLogginCompleted));
			this.analytics.TrackFirstStart();
			this.StartFirstSession();
			base.StartCoroutine(this.activeScreenObject.Show());
		}
		else
		{
			// Later sessions sign in only if an earlier sign-in was recorded under
			// KEY_SOCIALLOGGED.
			if (PlayerPrefs.GetInt(Keys.KEY_SOCIALLOGGED) == 1)
			{
				GameServicesController.Instance.Login(delegate(bool succ)
				{
					GameServicesController.Instance.SyncOnLogin();
				});
			}
			this.activeScreenObject = this.GetScreenByType(ScreenManager.ScreenType.Main);
			ScreenManager.currentScrType = ScreenManager.ScreenType.Main;
			base.StartCoroutine(this.activeScreenObject.Show());
		}
		// The dark theme is applied only when it is both enabled and purchased.
		this.darkThemeMenuController.ReloadTheme(DataController.shopData.darkThemeEnabled == 1 && DataController.shopData.darkThemePurchased == 1);
		ScenesManager.Instance.analytics.TrackNightTheme();
	}

	private void OnSocialLogginCompleted(bool success)
	{
		if (success)
		{
			this.analytics.TrackFirstSign("Sign_in_ok");
			GameServicesController.Instance.SyncOnLogin();
			return;
		}
		this.analytics.TrackFirstSign("Sign_in_canceled");
	}

	private void StartFirstSession()
	{
		this.InitLevelData(DataController.PlayerData.GetCurrentLevel(), false, string.Empty);
		this.activeScreenObject = this.GetScreenByType(ScreenManager.ScreenType.Game);
		ScreenManager.currentScrType = ScreenManager.ScreenType.Game;
	}

	/// <summary>
	/// Stores the level number, path and bonus flag in extras for the screen that reads them; the
	/// first session passes an empty path and no bonus.
	/// </summary>
	public void InitLevelData(int number, bool bonus, string path)
	{
		this.extras.AddInt(Keys.KEY_PLAYING_LEVEL, number);
		this.extras.AddString(Keys.KEY_LEVEL_PATH, path);
		this.extras.AddBool(Keys.KEY_BONUS_MODE, bonus);
	}

	public void QuitApp()
	{
		ScenesManager.Instance.QuitApp();
	}

	/// <summary>
	/// Hides and re-shows the current screen, for example after a language change. Afterwards
	/// prevScreen equals the current type.
	/// </summary>
	public void RefreshScreen()
	{
		base.StartCoroutine(this.ChangeScreenAnimation(this.activeScreenObject.getScreenType()));
	}

	public void changeScreen(ScreenManager.ScreenType newScreen)
	{
		if (newScreen == ScreenManager.ScreenType.Game)
		{
			Debug.Log("!PAUSE HEAVY WORK");
			HeyzapAds.PauseExpensiveWork();
			NetworkTools.i.PauseNetworkTools();
		}
		else
		{
			HeyzapAds.ResumeExpensiveWork();
			NetworkTools.i.ResumeNetworkTools();
			Debug.Log("!RESUME HEAVY WORK");
		}
		base.StartCoroutine(this.ChangeScreenAnimation(newScreen));
	}

	/// <summary>
	/// The hide completes before the switch, so the old screen is gone before the new one starts
	/// its show, which is not awaited.
	/// </summary>
	private IEnumerator ChangeScreenAnimation(ScreenManager.ScreenType type)
	{
		yield return base.StartCoroutine(this.activeScreenObject.Hide());
		this.prevScreen = this.activeScreenObject.getScreenType();
		this.activeScreenObject = this.GetScreenByType(type);
		ScreenManager.currentScrType = type;
		base.StartCoroutine(this.activeScreenObject.Show());
		yield break;
	}

	public void OnVideoRewardedCompleted()
	{
		this.activeScreenObject.OnRewardedVideoFinished();
	}

	public void OnVideoRewardedInCompleted()
	{
		this.activeScreenObject.OnRewardedVideoUnFinished();
	}

	/// <summary>
	/// Returns the first screen of the given type, or logs an error and returns null.
	/// </summary>
	private Screen GetScreenByType(ScreenManager.ScreenType type)
	{
		foreach (Screen screen in this.screens)
		{
			if (screen.getScreenType() == type)
			{
				return screen;
			}
		}
		Debug.LogError("ScreenManager.GetScreenType :: Unknown screen type");
		return null;
	}

	/// <summary>
	/// Both paths end in the main screen's OnPurchaseSuccess. When the screen is active, the call
	/// goes through a coroutine that waits frame by frame while GetMainScreen reports null.
	/// </summary>
	public void OnPurchaseCompleted(string product)
	{
		if (this.GetMainScreen.gameObject.activeInHierarchy)
		{
			base.StartCoroutine(this.OnPurchaseCompletedDelay(product));
			return;
		}
		this.GetMainScreen.OnPurchaseSuccess(product);
	}

	private IEnumerator OnPurchaseCompletedDelay(string product)
	{
		while (this.GetMainScreen == null)
		{
			yield return new WaitForEndOfFrame();
		}
		this.GetMainScreen.OnPurchaseSuccess(product);
		yield break;
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// Music restarts on resume only once a screen has been chosen.
		if (!pauseStatus && this.activeScreenObject != null)
		{
			SoundManager.Instance.PlayMusic();
		}
	}

	/// <summary>
	/// An amount of -1 starts unlimited lives from now instead of adding lives. Other amounts are
	/// capped at the maximum: with a max of 5, 3 lives plus 4 adds only 2. The lives countdown is
	/// then restarted on the main or result screen, whichever is active, and the counters are
	/// refreshed.
	/// </summary>
	public void AddLife(int amount)
	{
		if (amount == -1)
		{
			DataController.shopData.unlimitedLivesStartTime = DataController.CurrentTimeMillis;
		}
		else
		{
			if (DataController.shopData.currentLives + amount > GameConfig.MAX_LIVES_COUNT)
			{
				amount = GameConfig.MAX_LIVES_COUNT - DataController.shopData.currentLives;
			}
			DataController.shopData.currentLives += amount;
			this.particles_hearths.Play();
		}
		if (this.activeScreen == ScreenManager.ScreenType.Main)
		{
			((ScreenMain)this.activeScreenObject).livesButton.StartCountDownCoroutine(-1);
		}
		else if (this.activeScreen == ScreenManager.ScreenType.Result)
		{
			((ScreenResult)this.activeScreenObject).livesButton.StartCountDownCoroutine(-1);
		}
		this.activeScreenObject.ReloadCoinsAndLivesIndicator();
	}

	[SerializeField]
	private Screen[] screens;

	/// <summary>
	/// Static copy of the displayed screen type, updated together with activeScreenObject.
	/// </summary>
	public static ScreenManager.ScreenType currentScrType;

	[HideInInspector]
	public Screen activeScreenObject;

	/// <summary>
	/// Type of the screen shown before the last switch; it starts as None.
	/// </summary>
	private ScreenManager.ScreenType prevScreen;

	public DialogController dialogController;

	[HideInInspector]
	public ScrData extras;

	public SubScreenController.Item mainScreenItem;

	public DarkThemeMenuController darkThemeMenuController;

	public ParticleSystem particles_hearths;

	public enum ScreenType
	{
		None,
		Game,
		Result,
		Main
	}
}
