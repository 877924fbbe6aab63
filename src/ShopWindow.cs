/*
 * Runs the shop window: it fills in-app prices, dims items already bought, and keeps one of four
 * contents in a special slot: free spins, a spins countdown, a timed offer or a no-internet
 * notice. ShopWindow's ShowSpecialItem is the single switch for that slot. Awake connects it to
 * the open callback, to the completion of both countdowns and to network changes. The static
 * specialOffer flag decides whether the open callback shows an offer. CanShowLuckyWheel decides
 * free spins from the stored last spin time, which OnFreeSpinsClicked updates before opening the
 * wheel dialog.
 */
using UnityEngine;
using SmartLocalization;
using System;

public class ShopWindow : WindowController {
	
	public GameObject shopContent;
	public GameObject contentShopSpins;
	public GameObject contentShopNoSpins;
	public GameObject contentSpecialOffer;
	public GameObject contentNoInternet;

	//IN-APP PURCHASES
	public TMPro.TextMeshPro coins1price;
	public TMPro.TextMeshPro coins2price;
	public TMPro.TextMeshPro coins3price;
	public TMPro.TextMeshPro nightThemePrice;
	public TMPro.TextMeshPro noAdsPrice;

	public TMPro.TextMeshPro crazyOfferPrice;
	public TMPro.TextMeshPro crazyOfferNewPrice;
	//-----------------

	public TMPro.TextMeshPro watchForCoinsValue;

	public ParticleAttractor winCoinParticles;

	public tk2dSlicedSprite removeAdsSprite;
	public tk2dSprite removeAdsNoAdsIcon;
	public TMPro.TextMeshPro removeAdsText;
	public TMPro.TextMeshPro removeAdsPrice;

	public tk2dSlicedSprite buyNightThemeSprite;
	public TMPro.TextMeshPro buyNightThemeText;
	public TMPro.TextMeshPro buyNightThemePrice;

	public enum SpecialItem {
		NO_INTERNET,
		NO_FREE_SPINS,
		FREE_SPINS,
		BONUS_1,
		BONUS_2,
		BONUS_3,
		BONUS_4,
		BONUS_SPECIAL}

	/// <summary>
	/// Shared by all instances. While true, the open callback shows the offer, and the network and
	/// spins-countdown handlers leave the slot alone; the offer countdown's completion sets it back
	/// to false.
	/// </summary>
	public static bool specialOffer = false;
	/// <summary>
	/// Last value passed to ShowSpecialItem; OnSpecialOfferClicked reads it to pick the product.
	/// </summary>
	public SpecialItem selectedSpecialItem;

	void Awake() {
		Debug.Log("AWAKE SHOW WINDOW");
		// When the spins countdown ends with no offer active, the slot turns to free spins, or to
		// the no-internet notice when offline; CanShowLuckyWheel is not checked here.
		contentShopNoSpins.GetComponent<CountdownAnimation>().onCompleteExternal = delegate { 
			if(!specialOffer) {
				if(NetworkTools.i.INTERNET) {
				ShowSpecialItem(SpecialItem.FREE_SPINS);
				} else {
				ShowSpecialItem(SpecialItem.NO_INTERNET);
					}
			}
		};

		// Prices are refreshed and the content turned on each time this callback runs;
		// HideStateData turns the content off again when the window leaves Opened.
		onOpenFinished = delegate {
			SetAllInappPrices();
			shopContent.SetActive(true);
			if(!specialOffer) {
				if(!NetworkTools.i.INTERNET) { //hasWifi
				ShowSpecialItem(SpecialItem.NO_INTERNET);
				} else {
					if(CanShowLuckyWheel()) { //can spin;
					ShowSpecialItem(SpecialItem.FREE_SPINS);
					} else {
					ShowSpecialItem(SpecialItem.NO_FREE_SPINS);
					}
				}
			} else {
				// The offer index is shifted by 3 because BONUS_1 is the fourth enum value: index
				// 0 gives BONUS_1 and 4 gives BONUS_SPECIAL.
				ShowSpecialItem((SpecialItem)(DataController.SpecialOfferToShowInGame() + 3));
			}

			//IN-app
			if(DataController.shopData.darkThemePurchased == 1) {
				DisableNightThemeButton();
			} else {
				EnableNightThemeButton();
			}
			
			if(DataController.PlayerData.IsAdsRemoved()) {
				DisableRemoveAdsButton();
			} else {
				EnableRemoveAdsButton();
			}
			//!IN-app
		};

		contentSpecialOffer.GetComponent<CountdownAnimation>().onCompleteExternal = delegate { 
			specialOffer = false;
			if(!NetworkTools.i.INTERNET) { //hasWifi
				ShowSpecialItem(SpecialItem.NO_INTERNET);
			} else {
				if(CanShowLuckyWheel()) { //can spin;
					ShowSpecialItem(SpecialItem.FREE_SPINS);
				} else {
					ShowSpecialItem(SpecialItem.NO_FREE_SPINS);
				}
			}
		};

		// Stays hidden until the open callback turns it on.
		shopContent.SetActive(false);

		// Both handlers are added to the shared NetworkTools.i instance. Going offline shows the
		// notice unless an offer is active; going online updates the slot only when the Shop
		// sub-screen is active.
		NetworkTools.i.onInternetDisabled += delegate {
			if(!specialOffer) {
				ShowSpecialItem(SpecialItem.NO_INTERNET);
			}
		};

		NetworkTools.i.onInternetEnabled += delegate {
			if(ScreenManager.Instance.GetMainScreen.subScreens.activeItem == SubScreenController.Item.Shop && !specialOffer) {
				if(CanShowLuckyWheel()) { //can spin;
					ShowSpecialItem(SpecialItem.FREE_SPINS);
				} else {
					ShowSpecialItem(SpecialItem.NO_FREE_SPINS);
				}
			}
		};
	}

	/// <summary>
	/// Alpha 0.65 dims the controls while keeping their RGB. The Enable methods restore alpha 1,
	/// and the night-theme pair does the same for its three parts.
	/// </summary>
	public void DisableRemoveAdsButton() {
		removeAdsSprite.color = new Color(removeAdsSprite.color.r, removeAdsSprite.color.g, removeAdsSprite.color.b, 0.65f);
		removeAdsNoAdsIcon.color = new Color(removeAdsNoAdsIcon.color.r, removeAdsNoAdsIcon.color.g, removeAdsNoAdsIcon.color.b, 0.65f);
		removeAdsText.color = new Color(removeAdsText.color.r, removeAdsText.color.g, removeAdsText.color.b, 0.65f);
		removeAdsPrice.color = new Color(removeAdsPrice.color.r, removeAdsPrice.color.g, removeAdsPrice.color.b, 0.65f);
	}
	
	public void EnableRemoveAdsButton() {
		removeAdsSprite.color = new Color(removeAdsSprite.color.r, removeAdsSprite.color.g, removeAdsSprite.color.b, 1);
		removeAdsNoAdsIcon.color = new Color(removeAdsNoAdsIcon.color.r, removeAdsNoAdsIcon.color.g, removeAdsNoAdsIcon.color.b, 1);
		removeAdsText.color = new Color(removeAdsText.color.r, removeAdsText.color.g, removeAdsText.color.b, 1);
		removeAdsPrice.color = new Color(removeAdsPrice.color.r, removeAdsPrice.color.g, removeAdsPrice.color.b, 1);
	}

	public void DisableNightThemeButton() {
		buyNightThemeSprite.color = new Color(buyNightThemeSprite.color.r, buyNightThemeSprite.color.g, buyNightThemeSprite.color.b, 0.65f);
		buyNightThemeText.color = new Color(buyNightThemeText.color.r, buyNightThemeText.color.g, buyNightThemeText.color.b, 0.65f);
		buyNightThemePrice.color = new Color(buyNightThemePrice.color.r, buyNightThemePrice.color.g, buyNightThemePrice.color.b, 0.65f);
	}

	public void EnableNightThemeButton() {
		buyNightThemeSprite.color = new Color(buyNightThemeSprite.color.r, buyNightThemeSprite.color.g, buyNightThemeSprite.color.b, 1);
		buyNightThemeText.color = new Color(buyNightThemeText.color.r, buyNightThemeText.color.g, buyNightThemeText.color.b, 1);
		buyNightThemePrice.color = new Color(buyNightThemePrice.color.r, buyNightThemePrice.color.g, buyNightThemePrice.color.b, 1);
	}

	public void SetAllInappPrices() {
		coins1price.text = IAPurchaser.GetPrice(IAPurchaser.productIDcoins1);
		coins2price.text = IAPurchaser.GetPrice(IAPurchaser.productIDcoins2);
		coins3price.text = IAPurchaser.GetPrice(IAPurchaser.productIDcoins3);
		nightThemePrice.text = IAPurchaser.GetPrice(IAPurchaser.productIDnightTheme);
		noAdsPrice.text = IAPurchaser.GetPrice(IAPurchaser.productIDRemoveAds);
	}

	/// <summary>
	/// Hides the offer and shows exactly one of the two spins contents; contentNoInternet is left
	/// as it is.
	/// </summary>
	public void SetLuckyWheel(bool enabled) {
		contentSpecialOffer.SetActive(false);
		contentShopNoSpins.SetActive(!enabled);
		contentShopSpins.SetActive(enabled);
	}

	public void OnCoins1Clicked() {
		BuyProduct(IAPurchaser.productIDcoins1);
	}

	public void OnCoins2Clicked() {
		BuyProduct(IAPurchaser.productIDcoins2);
	}

	public void OnCoins3Clicked() {
		BuyProduct(IAPurchaser.productIDcoins3);
	}

	public void OnRemoveAdsClicked() {
		if(!DataController.PlayerData.IsAdsRemoved()) BuyProduct(IAPurchaser.productIDRemoveAds);
	}

	public void OnNightThemeClicked() {
		if(DataController.shopData.darkThemePurchased == 0) BuyProduct(IAPurchaser.productIDnightTheme);
	}

	/// <summary>
	/// Buys the offer the special slot shows; BONUS_1..BONUS_SPECIAL map onto offers 0..4.
	/// </summary>
	public void OnSpecialOfferClicked() {
		// NO_INTERNET, NO_FREE_SPINS and FREE_SPINS sit below BONUS_1 and have no product, so a
		// click in those states does nothing.
		if(selectedSpecialItem < SpecialItem.BONUS_1) return;
		BuyProduct(new string[] { IAPurchaser.productIDspecialOffer0, IAPurchaser.productIDspecialOffer1, IAPurchaser.productIDspecialOffer2,
			IAPurchaser.productIDspecialOffer3, IAPurchaser.productIDspecialOffer4 }[selectedSpecialItem - SpecialItem.BONUS_1]);
	}

	/// <summary>
	/// The free spin is used up when the wheel opens, so CanShowLuckyWheel stays false until the
	/// next day and the slot shows the countdown.
	/// </summary>
	public void OnFreeSpinsClicked() {
		if(!CanShowLuckyWheel()) return;
		// Stored from DataController.CurrentTimeMillis, the same clock CanShowLuckyWheel compares
		// against, and saved before the dialog is shown.
		DataController.shopData.lastLuckyWheelRotationTime = DataController.CurrentTimeMillis;
		DataController.SavePlayer();
		ShowSpecialItem(SpecialItem.NO_FREE_SPINS);
		ScreenManager.Instance.dialogController.ShowLuckyWheel(null, BaseDialog.ResultState.Negative);
	}

	private void BuyProduct(string productId) {
		ScenesManager.Instance.inappController.BuyProductID(productId, "Shop");
	}

	protected override void InitStateData(State currState) {

		if (currState == State.Closed) {
		} else {
			// Any state other than Closed fills the offer content's first three children, by child
			// order, with texts prefixed by a minus sign. It then hides three buttons on the
			// active screen, which is cast to ScreenMain.
			contentSpecialOffer.transform.GetChild(0).GetComponent<TMPro.TextMeshPro>().text = "-13 000";
			contentSpecialOffer.transform.GetChild(1).GetComponent<TMPro.TextMeshPro>().text = "-" + SmartLocalization.LanguageManager.Instance.GetTextValue("Button.RemoveAds");
			contentSpecialOffer.transform.GetChild(2).GetComponent<TMPro.TextMeshPro>().text = "-" + SmartLocalization.LanguageManager.Instance.GetTextValue("Menu.NightTheme");
			Debug.Log("OPENED");
			((ScreenMain)ScreenManager.Instance.activeScreenObject).HideLuckyWheelButton();
			((ScreenMain)ScreenManager.Instance.activeScreenObject).HideSpecialOfferButton();
			((ScreenMain)ScreenManager.Instance.activeScreenObject).HideNightThemeButton();
		}
	}

	protected override void HideStateData(State currState) {
		if (currState == State.Opened) {
			shopContent.SetActive(false);
		}
	}

	public void ShowSpecialItem(ShopWindow.SpecialItem specialItem) {
		// DisableAll runs first so that after the switch only this item's content is active; every
		// enum value has a case.
		DisableAll();
		selectedSpecialItem = specialItem;
		switch(specialItem) {
		case SpecialItem.BONUS_1:
			crazyOfferNewPrice.text = IAPurchaser.GetPrice(IAPurchaser.productIDspecialOffer0);
			contentSpecialOffer.SetActive(true);
			// The offers differ only in the product and in the countdown index, which is the offer
			// number 0 to 4; the spins countdown gets -1.
			contentSpecialOffer.GetComponent<CountdownAnimation>().StartCountDownCoroutine(0);
			break;
		case SpecialItem.BONUS_2:
			crazyOfferNewPrice.text = IAPurchaser.GetPrice(IAPurchaser.productIDspecialOffer1);
			contentSpecialOffer.SetActive(true);
			contentSpecialOffer.GetComponent<CountdownAnimation>().StartCountDownCoroutine(1);
			break;
		case SpecialItem.BONUS_3:
			crazyOfferNewPrice.text = IAPurchaser.GetPrice(IAPurchaser.productIDspecialOffer2);
			contentSpecialOffer.SetActive(true);
			contentSpecialOffer.GetComponent<CountdownAnimation>().StartCountDownCoroutine(2);
			break;
		case SpecialItem.BONUS_4:
			crazyOfferNewPrice.text = IAPurchaser.GetPrice(IAPurchaser.productIDspecialOffer3);
			contentSpecialOffer.SetActive(true);
			contentSpecialOffer.GetComponent<CountdownAnimation>().StartCountDownCoroutine(3);
			break;
		case SpecialItem.BONUS_SPECIAL:
			crazyOfferNewPrice.text = IAPurchaser.GetPrice(IAPurchaser.productIDspecialOffer4);
			contentSpecialOffer.SetActive(true);
			contentSpecialOffer.GetComponent<CountdownAnimation>().StartCountDownCoroutine(4);
			break;
		case SpecialItem.FREE_SPINS:
			contentShopSpins.SetActive(true);
			break;
		case SpecialItem.NO_FREE_SPINS:
			contentShopNoSpins.SetActive(true);
			contentShopNoSpins.GetComponent<CountdownAnimation>().StartCountDownCoroutine(-1);
			break;
		case SpecialItem.NO_INTERNET:
			contentNoInternet.SetActive(true);
			break;
		}

		// This runs for every item, so it reads whatever crazyOfferNewPrice last held. A price
		// starting with the euro or dollar sign gets fixed text in that currency; any other price
		// gets a computed one.
		if(crazyOfferNewPrice.text.StartsWith("€")) {
			crazyOfferPrice.text = "€8.99";
		} else if(crazyOfferNewPrice.text.StartsWith("$")) {
			crazyOfferPrice.text = "$8.99";
		} else  {
			// Example: with remove-ads at 2.99 and coins3 at 10, the estimate is 2.99 + 5 + 2.99 =
			// 10.98, which the block below turns into "10.99".
			float estimate = IAPurchaser.GetPriceFloat(IAPurchaser.productIDRemoveAds) + IAPurchaser.GetPriceFloat(IAPurchaser.productIDcoins3)/2 + IAPurchaser.GetPriceFloat(IAPurchaser.productIDRemoveAds);
			string result = estimate.ToString();
			try {
				// The estimate's whole part is joined to the remove-ads price's decimal digits. If
				// that price prints without a '.', Split returns one element, index 1 throws, and
				// the estimate text is used as it is.
				string restPart = IAPurchaser.GetPriceFloat(IAPurchaser.productIDRemoveAds).ToString().Split('.')[1];
				crazyOfferPrice.text = result.Split('.')[0] + "." + restPart;
		} catch(IndexOutOfRangeException) {
			crazyOfferPrice.text = result;
		}
		}

	}

	private void DisableAll() {
		contentShopSpins.SetActive(false);
		contentShopNoSpins.SetActive(false);
		contentSpecialOffer.SetActive(false);
		contentNoInternet.SetActive(false);
	}

	public static bool CanShowLuckyWheel() {
		// The reference point is 23:59:59 local time today; 86400000 is one day in milliseconds.
		DateTime wheelTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59, DateTimeKind.Local);
		// Example: a spin yesterday at 10:00 is about 38 hours before today's reference, so the
		// wheel is available. A spin today at 10:00 is about 14 hours before it, so the method
		// falls through to the check below.
		bool youHaveToWait = DataController.GetMillisFromDateTime(wheelTime) - DataController.shopData.lastLuckyWheelRotationTime < 86400000;
		Debug.Log("CanShowLuckyWheel :: Should Wait: " + youHaveToWait + " Time: " + DataController.GetMillisFromDateTime(wheelTime) + " Rotation time: " + DataController.shopData.lastLuckyWheelRotationTime);
		if(!youHaveToWait) return true;
		// After a spin today this is true only once the clock passes 23:59:59. On the next day the
		// reference moves forward a day and the check above frees the wheel.
		return (DataController.GetMillisFromDateTime(wheelTime) - DataController.CurrentTimeMillis < 0); //time has passed
	}
}
