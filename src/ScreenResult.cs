using System.Collections;
using SmartLocalization;
using TMPro;
using UnityEngine;

/// <summary>
/// Shown after a level or an endless run, from the extras ScreenGameplay leaves in the manager.
/// Pays the win, takes the life for a lost campaign level and offers next, retry, menu and a coin
/// video.
/// </summary>
public class ScreenResult : Screen
{
	/// <summary>
	/// Set while a dialog started elsewhere waits for an answer; the buttons do nothing meanwhile.
	/// </summary>
	public static bool inputLock = false;

	public TextMeshPro textTitle;

	public TextMeshPro textLevel;

	public TextMeshPro textReward;

	public TextMeshPro coinTextValue;

	public CountdownAnimation livesButton;

	public GameObject nextButton;

	public GameObject retryButton;

	public GameObject videoButton;

	private bool arcadeMode;

	private bool win;

	private bool lastLevel;

	private bool bonus;

	private int level;

	private string levelPath;

	private bool showRate;

	protected override void BeforeAnimationShow()
	{
		this.arcadeMode = this.manager.extras.GetBool(Keys.KEY_ARCADE_MODE);
		this.level = this.manager.extras.GetInt(Keys.KEY_PLAYING_LEVEL);
		this.bonus = this.manager.extras.GetBool(Keys.KEY_BONUS_MODE);
		this.levelPath = this.manager.extras.GetString(Keys.KEY_LEVEL_PATH);
		// An endless run sets neither flag, so older values may linger; they are read only for
		// levels.
		this.win = this.arcadeMode && this.manager.extras.GetBool(Keys.KEY_WIN);
		this.lastLevel = this.arcadeMode && this.manager.extras.GetBool(Keys.KEY_LASTLEVEL);
		this.showRate = false;
		this.textReward.gameObject.SetActive(false);
		if (!this.arcadeMode)
		{
			this.textTitle.text = string.Concat(this.manager.extras.GetInt(Keys.KEY_ENDLESS_SCORE));
			this.textLevel.text = LanguageManager.Instance.GetTextValue("Game.TopScore") + ": " + DataController.PlayerData.GetTopScore();
		}
		else
		{
			this.textTitle.text = LanguageManager.Instance.GetTextValue(this.win ? "Result.Win" : "Result.Lose");
			if (this.bonus)
			{
				this.textLevel.text = LanguageManager.Instance.GetTextValue(DataController.Load(this.level, this.levelPath).lvlNameKey).ToUpper();
			}
			else
			{
				this.textLevel.text = LevelHelper.GetLevelEpisode(this.level) + "-" + LevelHelper.GetNumberInEpisode(this.level);
			}
			if (this.win)
			{
				this.PayWin();
			}
			else if (!this.bonus && this.level >= GameConfig.LIVES_FROM_LEVEL)
			{
				this.TakeLife();
			}
		}
		this.nextButton.SetActive(this.win && !this.lastLevel);
		this.retryButton.SetActive(!this.win);
		this.videoButton.SetActive(this.arcadeMode && AdsController.Instance.HasRewardedVideo());
		this.livesButton.onCompleteExternal = new System.Action(this.OnLifeRestored);
		this.livesButton.StartCountDownCoroutine(-1);
		this.ReloadCoinsAndLivesIndicator();
	}

	/// <summary>
	/// A first win is one that moved the progress on; ScreenGameplay tells it in the extras.
	/// </summary>
	private void PayWin()
	{
		bool firstWin = this.manager.extras.GetBool(Keys.KEY_FIRST_WIN);
		int reward = firstWin ? GameConfig.FIRST_WIN_REWARD : GameConfig.NEXT_WIN_REWARD;
		DataController.shopData.coins += reward;
		DataController.SavePlayer();
		this.textReward.text = "+" + reward;
		this.textReward.gameObject.SetActive(true);
		if (this.bonus)
		{
			return;
		}
		// The night theme trial is offered once, after level 7, unless the theme is owned or was
		// tried; ScreenMain starts it when the menu shows.
		if (this.level == GameConfig.LEVEL_TRY_NIGHT_THEME && DataController.shopData.darkThemePurchased == 0 && DataController.shopData.tryNightThemePassed == 0 && !ScenesManager.tryNightThemeInProgress)
		{
			ScenesManager.Instance.TryNightThemeStart();
		}
		// The rate dialog is asked after a first win of every tenth level until the player has
		// answered it with stars.
		this.showRate = firstWin && this.level % 10 == 0 && !PlayerPrefs.HasKey(Keys.KEY_RATESTARS);
	}

	/// <summary>
	/// Unlimited lives cost nothing. The regeneration count starts when the first life goes missing.
	/// </summary>
	private void TakeLife()
	{
		if (DataController.shopData.unlimitedLivesStartTime + GameConfig.LIVES_UNLIMITED_DURATION > DataController.CurrentTimeMillis || DataController.GetCurrentLives() == 0)
		{
			return;
		}
		if (DataController.shopData.currentLives == GameConfig.MAX_LIVES_COUNT)
		{
			DataController.shopData.currentLivesStartTime = DataController.CurrentTimeMillis;
		}
		DataController.shopData.currentLives--;
		DataController.SavePlayer();
	}

	private void OnLifeRestored()
	{
		if (DataController.shopData.currentLives < GameConfig.MAX_LIVES_COUNT)
		{
			DataController.shopData.currentLives++;
		}
		if (DataController.shopData.currentLives == GameConfig.MAX_LIVES_COUNT)
		{
			DataController.shopData.currentLivesStartTime = 0L;
		}
		else
		{
			DataController.shopData.currentLivesStartTime = DataController.CurrentTimeMillis;
			this.livesButton.StartCountDownCoroutine(-1);
		}
		this.ReloadCoinsAndLivesIndicator();
		DataController.SavePlayer();
	}

	protected override IEnumerator AnimationShow()
	{
		yield return base.StartCoroutine(this.animationController.Show());
		if (this.showRate)
		{
			this.ShowRate();
		}
		yield break;
	}

	protected override IEnumerator AnimationHide()
	{
		yield return base.StartCoroutine(this.animationController.Hide());
		yield break;
	}

	protected override void AfterAnimationHide()
	{
	}

	protected override void OnBackPressed()
	{
		this.OnMenuClicked();
	}

	public override void ReloadCoinsAndLivesIndicator()
	{
		this.coinTextValue.text = string.Concat(DataController.shopData.coins);
		this.livesButton.transform.GetChild(0).GetComponent<TextMeshPro>().text = string.Concat(DataController.GetCurrentLives());
	}

	public override void OnPaymentsInitialized()
	{
	}

	private void ShowRate()
	{
		DataController.AnalyticsData.IncreaseRateShowCount();
		this.manager.dialogController.ShowRate(delegate(BaseDialog.ResultState result)
		{
			if (result == BaseDialog.ResultState.PositiveStarsRate)
			{
				this.manager.analytics.TrackRateUs(string.Concat(PlayerPrefs.GetInt(Keys.KEY_RATESTARS)));
				Application.OpenURL("https://play.google.com/store/apps/details?id=" + Common.BundleIdentifier);
			}
		}, BaseDialog.ResultState.Negative);
	}

	public void OnNextClicked()
	{
		if (ScreenResult.inputLock || !this.win || this.lastLevel)
		{
			return;
		}
		this.StartLevel(this.level + 1);
	}

	/// <summary>
	/// Endless keeps level -1, so its retry starts a new run.
	/// </summary>
	public void OnRetryClicked()
	{
		if (ScreenResult.inputLock)
		{
			return;
		}
		this.StartLevel(this.level);
	}

	public void OnMenuClicked()
	{
		if (ScreenResult.inputLock)
		{
			return;
		}
		this.manager.changeScreen(ScreenManager.ScreenType.Main);
	}

	/// <summary>
	/// Back to the menu, which opens the shop on showing.
	/// </summary>
	public void OnShowShopClicked()
	{
		if (ScreenResult.inputLock)
		{
			return;
		}
		ScreenMain.GO_TO_SHOP = true;
		this.manager.changeScreen(ScreenManager.ScreenType.Main);
	}

	public void OnVideoClicked()
	{
		if (ScreenResult.inputLock)
		{
			return;
		}
		AdsController.Instance.ShowRewardedVideo();
	}

	/// <summary>
	/// Campaign levels from LIVES_FROM_LEVEL need a life; without one and without unlimited lives
	/// the buy-lives offer opens instead, and its answer releases the input lock.
	/// </summary>
	private void StartLevel(int number)
	{
		if (number != -1 && !this.bonus && number >= GameConfig.LIVES_FROM_LEVEL && ScenesManager.Instance.ShowBuyLivesDialog(false))
		{
			ScreenResult.inputLock = true;
			return;
		}
		this.manager.InitLevelData(number, this.bonus, this.levelPath);
		this.manager.changeScreen(ScreenManager.ScreenType.Game);
	}

	public override void OnRewardedVideoFinished()
	{
		base.OnRewardedVideoFinished();
		if (this.manager.dialogController.currDialog == DialogController.DialogType.BuyLives)
		{
			this.manager.dialogController.GetLivesDialog.OnLivesAdCompleted();
			return;
		}
		int reward = this.win ? GameConfig.VIDEO_AD_REWARD_WIN : GameConfig.VIDEO_AD_REWARD_LOSE;
		if (this.win)
		{
			this.manager.analytics.TrackVideo_AddCoinsWin(LevelHelper.GetLevelEpisode(this.level), LevelHelper.GetNumberInEpisode(this.level), DataController.AnalyticsData.CurrentLevelPlayCount);
		}
		else
		{
			this.manager.analytics.TrackVideo_AddCoinsLost(LevelHelper.GetLevelEpisode(this.level), LevelHelper.GetNumberInEpisode(this.level), DataController.AnalyticsData.CurrentLevelPlayCount);
		}
		DataController.shopData.coins += reward;
		DataController.SavePlayer();
		this.videoButton.SetActive(false);
		this.ReloadCoinsAndLivesIndicator();
	}
}
