/*
 * Drives the main menu screen. It slides the night-theme, special-offer, lucky-wheel and lives
 * buttons in and out with DOTween, keeps the coin and lives labels in step with
 * DataController.shopData, and turns purchase and rewarded-video callbacks into data changes. On
 * each show, BeforeAnimationShow reads static flags on ScenesManager and the static GO_TO_SHOP to
 * decide whether to open the shop subscreen or which promo button to show, then wires the lives
 * countdown. The special-offer and lucky-wheel buttons compete for the same spot: showing the
 * offer hides the wheel, and hiding the offer may bring the wheel back. Coin, lives and theme
 * changes made here are saved through DataController.SavePlayer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DG.Tweening;
using Heyzap;
using SmartLocalization;
using TMPro;
using UnityEngine;

public class ScreenMain : Screen
{
	/// <summary>
	/// Hides the try-night-theme UI and parks the buttons at their hidden positions, then
	/// subscribes to connectivity events. When the internet returns, the wheel button comes back
	/// unless the shop subscreen is active; when it drops, the wheel button is hidden.
	/// </summary>
	private void Awake()
	{
		this.HideNightThemeButton();
		// Y 1.35 is a hidden position set with zero duration, so nothing visibly slides on load;
		// the hide methods later use 1.32 and the show methods 4.05.
		this.crazyOfferBtn.transform.DOLocalMoveY(1.35f, 0f, false);
		this.luckyWheelButton.DOLocalMoveY(1.35f, 0f, false);
		this.tryNightThemePopup.SetActive(false);
		this.tryNightThemeBG.SetActive(false);
		this.darkSwitchBtnNight.SetActive(false);
		this.tryNightThemeCountDownText.transform.parent.gameObject.SetActive(false);
		NetworkTools.i.onInternetEnabled += delegate()
		{
			if (ShopWindow.CanShowLuckyWheel() && this.subScreens.activeItem != SubScreenController.Item.Shop)
			{
				this.ShowLuckyWheelButton();
			}
		};
		NetworkTools.i.onInternetDisabled += delegate()
		{
			this.HideLuckyWheelButton();
		};
	}

	/// <summary>
	/// Runs before the show animation. subScreens is initialised before any of the button methods
	/// below, which check subScreens.activeItem before showing anything.
	/// </summary>
	protected override void BeforeAnimationShow()
	{
		SoundManager.Instance.PlayMusic();
		AdsController.Instance.ShowBanner(false);
		this.subScreens.Init(ScreenManager.Instance.mainScreenItem, this.manager);
		// This only happens when not routed to the shop. A pending offer ID (anything but -1) wins
		// over the lucky wheel, and the wheel also needs an internet connection.
		if (!ScreenMain.GO_TO_SHOP)
		{
			if (ScenesManager.specialOfferToShowID != -1)
			{
				this.ShowSpecialOfferButton(ScenesManager.specialOfferToShowID);
			}
			else if (NetworkTools.i.INTERNET && ShopWindow.CanShowLuckyWheel())
			{
				this.ShowLuckyWheelButton();
			}
		}
		// The button slides in only if the theme was bought, is being tried, or its trial has
		// passed, and the shop is not active; the GO_TO_SHOP branch below hides it again.
		this.ShowNightThemeButton(null);
		if (ScenesManager.shouldShowTryNightTheme)
		{
			ScenesManager.Instance.StartNightThemeCoroutine();
		}
		else if (ScreenMain.GO_TO_SHOP)
		{
			if (ScenesManager.startSpecialOfferNight)
			{
				ScenesManager.Instance.StartSpecialOfferNight();
				ScenesManager.startSpecialOfferNight = false;
			}
			// Opens the shop, hides all three promo buttons and clears GO_TO_SHOP, so the flag
			// affects a single show only.
			this.OnCoinsClicked();
			this.HideNightThemeButton();
			this.HideSpecialOfferButton();
			this.HideLuckyWheelButton();
			ScreenMain.GO_TO_SHOP = false;
		}
		// Start time and CurrentTimeMillis are both in milliseconds, so the trial window is 300000
		// ms, which is five minutes. Inside the window the countdown is started unless the first
		// branch above already did it. After the window, it is started only while a trial is still
		// marked in progress. For example, a start of 1,000,000 with now at 1,400,000 takes the
		// second branch.
		if (!ScenesManager.shouldShowTryNightTheme && DataController.shopData.tryNightThemeStartTime + 300000L > DataController.CurrentTimeMillis)
		{
			ScenesManager.Instance.StartNightThemeCoroutine();
			UnityEngine.Debug.Log("MAIN: Should show night theme and passed time");
		}
		else if (DataController.shopData.tryNightThemeStartTime + 300000L < DataController.CurrentTimeMillis && ScenesManager.tryNightThemeInProgress)
		{
			UnityEngine.Debug.Log("MAIN: Try night theme and passed time");
			ScenesManager.Instance.StartNightThemeCoroutine();
		}
		// Runs each time the lives countdown ends. It adds one life up to
		// GameConfig.MAX_LIVES_COUNT, and when full it shows the localized max text and clears
		// currentLivesStartTime. While lives are still missing it restarts the countdown from now.
		// For example, with a max of 5 and 3 lives, lives become 4 and a new countdown starts.
		this.livesButton.onCompleteExternal = delegate()
		{
			UnityEngine.Debug.Log("Lives countdown ended " + DataController.shopData.currentLives);
			if (DataController.shopData.currentLives < GameConfig.MAX_LIVES_COUNT)
			{
				DataController.shopData.currentLives++;
			}
			if (DataController.shopData.currentLives == GameConfig.MAX_LIVES_COUNT)
			{
				this.livesButton.timerText.text = LanguageManager.Instance.GetTextValue("Menu.Max");
				ScreenManager.Instance.dialogController.GetLivesDialog.timerText.text = LanguageManager.Instance.GetTextValue("Menu.Max");
				ScreenManager.Instance.dialogController.GetLivesDialog.livesTimeCounter.SetActive(false);
				DataController.shopData.currentLivesStartTime = 0L;
			}
			else
			{
				ScreenManager.Instance.dialogController.GetLivesDialog.livesTimeCounter.SetActive(true);
			}
			if (DataController.GetMissingLives() > 0)
			{
				DataController.shopData.currentLivesStartTime = DataController.CurrentTimeMillis;
				this.livesButton.StartCountDownCoroutine(-1);
			}
			this.ReloadCoinsAndLivesIndicator();
			DataController.SavePlayer();
		};
		this.livesButton.StartCountDownCoroutine(-1);
	}

	protected override IEnumerator AnimationShow()
	{
		yield return base.StartCoroutine(this.animationController.Show());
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
		this.subScreens.OnBackPressed();
	}

	/// <summary>
	/// The object is activated before the base show because Unity cannot start coroutines on an
	/// inactive object; the counters are refreshed only after the show completes.
	/// </summary>
	public override IEnumerator Show()
	{
		base.gameObject.SetActive(true);
		yield return base.StartCoroutine(base.Show());
		this.ReloadCoinsAndLivesIndicator();
		yield break;
	}

	/// <summary>
	/// Both labels are rebuilt from shop data on every call. Lives come from
	/// DataController.GetCurrentLives rather than currentLives, and the lives label is the first
	/// child of livesButton.
	/// </summary>
	public override void ReloadCoinsAndLivesIndicator()
	{
		this.coinTextValue.text = string.Concat(DataController.shopData.coins);
		this.livesButton.transform.GetChild(0).GetComponent<TextMeshPro>().text = string.Concat(DataController.GetCurrentLives());
	}

	public IEnumerator AddCoinsAnimation(int amount, float delay = 0.3f)
	{
		// What the per-frame steps leave of the amount is added afterwards, so integer division
		// losses are made up and coins changed meanwhile are kept; e.g. 1510 over 60 frames adds 25
		// a frame, then 10.
		int rest = amount;
		// Spreads the count-up over roughly one second at the current frame rate; a deltaTime of
		// 1/60 s gives about 60 steps.
		int frames = (int)(1f / Time.deltaTime);
		// The pulse runs in parallel after delay seconds; the count-up does not wait for it.
		base.StartCoroutine(this.CoinsPulser(delay));
		// Amounts of 1 or less skip the loop and are added in one go below.
		if (amount > 1)
		{
			for (int i = 0; i < frames; i++)
			{
				DataController.shopData.coins += amount / frames;
				rest -= amount / frames;
				this.ReloadCoinsAndLivesIndicator();
				yield return new WaitForEndOfFrame();
			}
		}
		// Adding the rest makes the total exact even if amount was not divisible by frames.
		DataController.shopData.coins += rest;
		this.ReloadCoinsAndLivesIndicator();
		DataController.SavePlayer();
		yield break;
	}

	/// <summary>
	/// Fades the coin overlay and scales the coin icon in 10 loops of 0.1 s each, then resets both
	/// to their resting state.
	/// </summary>
	private IEnumerator CoinsPulser(float delay)
	{
		yield return new WaitForSeconds(delay);
		this.coinOverlay.DOFade(0.3f, 0.1f).SetLoops(10).OnComplete(delegate()
		{
			this.coinOverlay.DOFade(0f, 0f);
		});
		this.coinIcon.transform.DOScale(1.3f, 0.1f).SetLoops(10).OnComplete(delegate()
		{
			this.coinIcon.transform.localScale = Vector3.one;
		});
		yield break;
	}

	/// <summary>
	/// Fills the shop's in-app price labels once payments are ready; the cast requires the shop
	/// subscreen's window to be a ShopWindow.
	/// </summary>
	public override void OnPaymentsInitialized()
	{
		((ShopWindow)this.subScreens.GetShopSubScreen().GetWindow).SetAllInappPrices();
	}

	private IEnumerator OnPaymentsInitDelayed()
	{
		yield return new WaitForEndOfFrame();
		yield break;
	}

	/// <summary>
	/// Stores the language at opening time so onSettingsChangeState can tell whether the dialog
	/// changed it.
	/// </summary>
	public void OnSettingsClicked()
	{
		this.lang = DataController.PlayerData.GetLanguage();
		this.manager.dialogController.ShowSettings(new DialogController.DialogAction(this.onSettingsChangeState), BaseDialog.ResultState.Negative);
	}

	/// <summary>
	/// Does nothing when the shop is already shown. Otherwise it closes the active subscreen's
	/// window before the control panel switches to the shop.
	/// </summary>
	public void OnCoinsClicked()
	{
		if (this.subScreens.activeItem == SubScreenController.Item.Shop)
		{
			return;
		}
		this.subScreens.GetActiveScreen.GetWindow.SetState(WindowController.State.Closed, false);
		this.subScreens.GetControlPanel.OnShopClicked();
	}

	public void OnLivesClicked()
	{
		ScenesManager.Instance.ShowBuyLivesDialog(true);
	}

	/// <summary>
	/// The special-offer night mode is started once; clearing the flag stops a second click from
	/// starting it again. The shop is then opened either way.
	/// </summary>
	public void OnSpecialOfferClicked()
	{
		if (ScenesManager.startSpecialOfferNight)
		{
			ScenesManager.Instance.StartSpecialOfferNight();
			ScenesManager.startSpecialOfferNight = false;
		}
		this.subScreens.GetControlPanel.OnShopClicked();
	}

	public void OnLuckyWheelMenuClicked()
	{
		this.manager.analytics.TrackLuckyWheelOpened("From Menu");
		this.subScreens.GetControlPanel.OnShopClicked();
	}

	/// <summary>
	/// After a trial has ended without a purchase, the button starts the night-theme purchase
	/// instead of toggling. Otherwise it flips darkThemeEnabled between 0 and 1, reloads the theme,
	/// saves and tracks the change.
	/// </summary>
	public void OnDarkThemeClicked()
	{
		this.tryNightThemePopup.SetActive(false);
		this.tryNightThemeBG.SetActive(false);
		this.darkSwitchBtn.DOComplete(false);
		if (DataController.shopData.tryNightThemePassed == 1 && DataController.shopData.darkThemePurchased == 0 && !ScenesManager.tryNightThemeInProgress)
		{
			ScenesManager.Instance.inappController.BuyProductID(IAPurchaser.productIDnightTheme, "Shop");
			return;
		}
		if (DataController.shopData.darkThemeEnabled == 0)
		{
			DataController.shopData.darkThemeEnabled = 1;
			ScreenManager.Instance.darkThemeMenuController.ReloadTheme(true);
		}
		else
		{
			DataController.shopData.darkThemeEnabled = 0;
			ScreenManager.Instance.darkThemeMenuController.ReloadTheme(false);
		}
		DataController.SavePlayer();
		ScenesManager.Instance.analytics.TrackNightTheme();
	}

	public void HideNightThemeButton()
	{
		// DOComplete finishes any running tween first, so the slide to X -1.88 starts from a
		// settled position.
		this.darkSwitchBtn.DOComplete(false);
		this.darkSwitchBtn.DOLocalMoveX(-1.88f, 0.2f, false);
	}

	/// <summary>
	/// onComplete runs only if the button actually slides in; when the conditions fail it is never
	/// called.
	/// </summary>
	public void ShowNightThemeButton(Action onComplete = null)
	{
		Debug.Log(string.Concat(new object[]
		{
			"Show night theme Purchased ",
			DataController.shopData.darkThemePurchased,
			" Prog ",
			ScenesManager.tryNightThemeInProgress,
			" Pass ",
			DataController.shopData.tryNightThemePassed == 1
		}));
		if ((DataController.shopData.darkThemePurchased == 1 || ScenesManager.tryNightThemeInProgress || DataController.shopData.tryNightThemePassed == 1) && this.subScreens.activeItem != SubScreenController.Item.Shop)
		{
			this.darkSwitchBtn.DOLocalMoveX(1.75f, 0.3f, false).OnComplete(delegate()
			{
				if (onComplete != null)
				{
					onComplete();
				}
			});
		}
	}

	/// <summary>
	/// Shows the offer button only outside the shop, while ShopWindow.specialOffer is set and the
	/// offer has a nonzero start time. Otherwise specialOfferToShowID is reset to -1 so
	/// BeforeAnimationShow stops asking. The wheel is hidden first because both buttons slide to Y
	/// 4.05, and the countdown's completion callback hides the offer button when time runs out.
	/// </summary>
	public void ShowSpecialOfferButton(int specialOfferId)
	{
		Debug.Log(string.Concat(new object[]
		{
			"Show special button offer: ",
			specialOfferId,
			" ",
			ShopWindow.specialOffer
		}));
		if (this.subScreens.activeItem == SubScreenController.Item.Shop)
		{
			this.HideSpecialOfferButton();
			return;
		}
		if (!ShopWindow.specialOffer || DataController.shopData.specialOfferCurrentStartTime == 0L)
		{
			ScenesManager.specialOfferToShowID = -1;
			return;
		}
		this.HideLuckyWheelButton();
		this.crazyOfferBtn.onCompleteExternal = delegate()
		{
			this.HideSpecialOfferButton();
		};
		this.crazyOfferBtn.StartCountDownCoroutine(specialOfferId);
		this.crazyOfferBtn.transform.DOLocalMoveY(4.05f, 0.3f, false);
		base.StartCoroutine(this.LittleDelay());
	}

	/// <summary>
	/// Polls once per frame until the shop window's special-offer content is active in the
	/// hierarchy, then shows the item. The item is the enum value BONUS_1 shifted by
	/// DataController.SpecialOfferToShowInGame(); an offset of 2 selects the value two places after
	/// BONUS_1.
	/// </summary>
	private IEnumerator LittleDelay()
	{
		while (!((ShopWindow)this.subScreens.GetScreenShop.GetWindow).contentSpecialOffer.activeInHierarchy)
		{
			yield return new WaitForEndOfFrame();
		}
		((ShopWindow)this.subScreens.GetScreenShop.GetWindow).ShowSpecialItem(ShopWindow.SpecialItem.BONUS_1 + DataController.SpecialOfferToShowInGame());
		yield break;
	}

	/// <summary>
	/// Hiding the offer frees the spot, so the wheel returns if no shop visit is pending or active,
	/// the device is online and the wheel is allowed.
	/// </summary>
	public void HideSpecialOfferButton()
	{
		Debug.Log("Hide special offer button");
		this.crazyOfferBtn.transform.DOComplete(false);
		this.crazyOfferBtn.transform.DOLocalMoveY(1.32f, 0.2f, false);
		this.luckyWheelButton.DOComplete(false);
		if (!ScreenMain.GO_TO_SHOP && NetworkTools.i.INTERNET && ShopWindow.CanShowLuckyWheel() && this.subScreens.activeItem != SubScreenController.Item.Shop)
		{
			this.ShowLuckyWheelButton();
		}
	}

	/// <summary>
	/// Hides rather than shows while the shop is active, and does nothing while a special offer is
	/// active, since the offer uses the same spot.
	/// </summary>
	public void ShowLuckyWheelButton()
	{
		Debug.Log("Try Show lucky wheel" + this.subScreens.activeItem);
		if (this.subScreens.activeItem == SubScreenController.Item.Shop)
		{
			this.HideLuckyWheelButton();
			return;
		}
		if (ShopWindow.specialOffer)
		{
			return;
		}
		Debug.Log("Show lucky wheel");
		this.luckyWheelButton.DOLocalMoveY(4.05f, 0.3f, false);
	}

	public void HideLuckyWheelButton()
	{
		Debug.Log("Hide lucky wheel");
		this.luckyWheelButton.DOComplete(false);
		this.luckyWheelButton.DOLocalMoveY(1.32f, 0.2f, false);
	}

	/// <summary>
	/// The Dialog, Instructions and About results each open a text dialog whose close callback
	/// reopens settings with this same handler, so the user lands back in settings. Any other
	/// result ends the chain, and the screen is refreshed only if the language differs from the one
	/// stored in OnSettingsClicked.
	/// </summary>
	private void onSettingsChangeState(BaseDialog.ResultState result)
	{
		if (result == BaseDialog.ResultState.Dialog)
		{
			ScreenManager.Instance.dialogController.ShowText(delegate(BaseDialog.ResultState r)
			{
				this.manager.dialogController.ShowSettings(new DialogController.DialogAction(this.onSettingsChangeState), BaseDialog.ResultState.Negative);
			}, BaseDialog.ResultState.Negative, LanguageManager.Instance.GetTextValue("Dialog.Error"), LanguageManager.Instance.GetTextValue("Dialog.Login.Error"), false);
			return;
		}
		if (result == BaseDialog.ResultState.Instructions)
		{
			ScreenManager.Instance.dialogController.ShowText(delegate(BaseDialog.ResultState r)
			{
				this.manager.dialogController.ShowSettings(new DialogController.DialogAction(this.onSettingsChangeState), BaseDialog.ResultState.Negative);
			}, BaseDialog.ResultState.Negative, LanguageManager.Instance.GetTextValue("Menu.Instructions"), LanguageManager.Instance.GetTextValue("Text.Instructions"), false);
			return;
		}
		if (result == BaseDialog.ResultState.About)
		{
			ScreenManager.Instance.dialogController.ShowText(delegate(BaseDialog.ResultState r)
			{
				this.manager.dialogController.ShowSettings(new DialogController.DialogAction(this.onSettingsChangeState), BaseDialog.ResultState.Negative);
			}, BaseDialog.ResultState.Negative, LanguageManager.Instance.GetTextValue("Menu.About"), Util.GetCreditsText(), false);
			return;
		}
		if (DataController.PlayerData.GetLanguage() != this.lang)
		{
			this.manager.RefreshScreen();
		}
	}

	/// <summary>
	/// While the buy-lives dialog is open the reward goes to that dialog only; otherwise the
	/// subscreens handle it.
	/// </summary>
	public override void OnRewardedVideoFinished()
	{
		base.OnRewardedVideoFinished();
		Debug.Log("Rewarded video finished :: Screen Main");
		if (this.manager.dialogController.currDialog == DialogController.DialogType.BuyLives)
		{
			Debug.Log("Add lives after video");
			this.manager.dialogController.GetLivesDialog.OnLivesAdCompleted();
			return;
		}
		this.subScreens.OnRewardedVideoFinished();
	}

	public override void OnRewardedVideoUnFinished()
	{
		base.OnRewardedVideoUnFinished();
		this.subScreens.OnRewardedVideoUnFinished();
	}

	/// <summary>
	/// Applies the product's effect, then refreshes the counters, saves and forwards the product to
	/// the active subscreen. Coin packs animate only when this screen is active in the hierarchy,
	/// because coroutines need an active object; otherwise the coins are added directly. A
	/// special-offer product adds 13000 coins, removes ads and marks the night theme bought and
	/// enabled in one step.
	/// </summary>
	public override void OnPurchaseSuccess(string product)
	{
		Debug.Log("OnPurchaseSuccess: " + product);
		if (product == IAPurchaser.productIDunlimitedLives)
		{
			this.manager.dialogController.GetLivesDialog.OnLivesInappCompleted();
		}
		else if (product == IAPurchaser.productIDRemoveAds)
		{
			if (ScenesManager.Instance.analytics != null)
			{
				ScenesManager.Instance.analytics.TrackRemoveAds("Shop");
				ScenesManager.Instance.analytics.TrackRemoveAdsCompleted("Shop");
			}
			AdsController.Instance.DestroyAds();
			DataController.PlayerData.SetRemoveAds();
		}
		if (product == IAPurchaser.productIDcoins1)
		{
			if (base.gameObject.activeInHierarchy)
			{
				SoundManager.Instance.PlayCoinSounds(0.9f, 0f);
				base.StartCoroutine(this.AddCoinsAnimation(1500, 0.5f));
			}
			else
			{
				DataController.shopData.coins += 1500;
			}
		}
		if (product == IAPurchaser.productIDcoins2)
		{
			if (base.gameObject.activeInHierarchy)
			{
				SoundManager.Instance.PlayCoinSounds(0.9f, 0f);
				base.StartCoroutine(this.AddCoinsAnimation(8500, 0.6f));
			}
			else
			{
				DataController.shopData.coins += 8500;
			}
		}
		if (product == IAPurchaser.productIDcoins3)
		{
			if (base.gameObject.activeInHierarchy)
			{
				SoundManager.Instance.PlayCoinSounds(0.9f, 0f);
				base.StartCoroutine(this.AddCoinsAnimation(25000, 0.75f));
			}
			else
			{
				DataController.shopData.coins += 25000;
			}
		}
		// Ends any running trial and hides its countdown, marks the theme bought and enabled, and
		// sets the trial as passed before the night-theme button is shown.
		if (product == IAPurchaser.productIDnightTheme)
		{
			ScenesManager.Instance.StopNightThemeCoroutine();
			ScreenManager.Instance.GetMainScreen.tryNightThemeCountDownText.transform.parent.gameObject.SetActive(false);
			ScenesManager.tryNightThemeInProgress = false;
			DataController.shopData.darkThemePurchased = 1;
			DataController.shopData.darkThemeEnabled = 1;
			ScreenManager.Instance.darkThemeMenuController.ReloadTheme(true);
			DataController.shopData.tryNightThemePassed = 1;
			this.ShowNightThemeButton(null);
			((ShopWindow)this.subScreens.GetScreenShop.GetWindow).DisableNightThemeButton();
		}
		if (product == IAPurchaser.productIDspecialOffer0 || product == IAPurchaser.productIDspecialOffer1 || product == IAPurchaser.productIDspecialOffer2 || product == IAPurchaser.productIDspecialOffer3 || product == IAPurchaser.productIDspecialOffer4)
		{
			if (base.gameObject.activeInHierarchy)
			{
				base.StartCoroutine(this.AddCoinsAnimation(13000, 0.3f));
				SoundManager.Instance.PlayCoinSounds(0.9f, 0f);
			}
			else
			{
				DataController.shopData.coins += 13000;
			}
			AdsController.Instance.DestroyAds();
			DataController.PlayerData.SetRemoveAds();
			ScenesManager.Instance.StopNightThemeCoroutine();
			ScreenManager.Instance.GetMainScreen.tryNightThemeCountDownText.transform.parent.gameObject.SetActive(false);
			ScenesManager.tryNightThemeInProgress = false;
			DataController.shopData.darkThemePurchased = 1;
			DataController.shopData.darkThemeEnabled = 1;
			ScreenManager.Instance.darkThemeMenuController.ReloadTheme(true);
			DataController.shopData.tryNightThemePassed = 1;
			DataController.shopData.specialOfferPurchased = 1;
			// specialOffer is cleared before ShowLuckyWheelButton, which returns early while the
			// flag is set.
			ShopWindow.specialOffer = false;
			this.HideSpecialOfferButton();
			this.ShowLuckyWheelButton();
			this.ShowNightThemeButton(null);
			((ShopWindow)this.subScreens.GetScreenShop.GetWindow).DisableRemoveAdsButton();
			((ShopWindow)this.subScreens.GetScreenShop.GetWindow).DisableNightThemeButton();
		}
		this.ReloadCoinsAndLivesIndicator();
		DataController.SavePlayer();
		// There may be no active subscreen, so it is checked before the product is forwarded.
		if (this.subScreens.GetActiveScreen != null)
		{
			this.subScreens.GetActiveScreen.OnPurchaseSuccess(product);
		}
	}

	/// <summary>
	/// The show methods read activeItem on this controller to keep promo buttons hidden while the
	/// shop is open.
	/// </summary>
	[SerializeField]
	public SubScreenController subScreens;

	public TextMeshPro coinTextValue;

	public tk2dSprite coinIcon;

	public tk2dSprite coinOverlay;

	[Header("Special buttons")]
	public Transform darkSwitchBtn;

	/// <summary>
	/// Countdown button for the special offer; ShowSpecialOfferButton sets its completion callback
	/// to hide it.
	/// </summary>
	public CountdownAnimation crazyOfferBtn;

	public Transform luckyWheelButton;

	/// <summary>
	/// Countdown to the next life; BeforeAnimationShow replaces its completion callback on every
	/// show.
	/// </summary>
	public CountdownAnimation livesButton;

	public GameObject tryNightThemeBG;

	public GameObject tryNightThemePopup;

	public GameObject darkSwitchBtnNight;

	public GameObject darkSwitchBtnDay;

	public TextMeshPro tryNightThemeCountDownText;

	/// <summary>
	/// BeforeAnimationShow opens the shop when this is true and then clears it; while it is set,
	/// HideSpecialOfferButton keeps the wheel hidden.
	/// </summary>
	public static bool GO_TO_SHOP = false;

	/// <summary>
	/// Language captured when settings open and compared when they close.
	/// </summary>
	private string lang;
}
