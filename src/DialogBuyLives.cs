/*
 * Dialog for refilling lives by rewarded video, coins or an in-app purchase, each reported to the
 * caller as a ResultState through the stored callback. DialogController runs ReloadButtons before
 * showing it. ReloadButtons enables or greys out each purchase button based on current lives,
 * coins, ad availability and connectivity.
 */
using SmartLocalization.Editor;
using TMPro;
using UnityEngine;

public class DialogBuyLives : BaseDialog
{
    [SerializeField]
    private LocalizedTextPro3D textMessage;

    [SerializeField]
    private LocalizedTextPro3D textTitle;

    public TextMeshPro timerText;
    public GameObject livesTimeCounter;
    public Transform videoAdBtn, coinsBtn, inappBtn;

    private Color halfAlpha = new Color(1f, 1f, 1f, 0.5f);

    public override void SetMessage(string message)
    {
        textMessage.textObject.text = message;
    }

    public override void SetTitle(string title)
    {
        textTitle.textObject.text = title;
    }

    /// <summary>
    /// Only starts the ad; the Lives_Video result is sent separately through OnLivesAdCompleted.
    /// </summary>
    public void OnLivesAdClicked() {
        ScenesManager.Instance.analytics.TrackVideoLife();
        AdsController.Instance.ShowRewardedVideo();
    }
    public void OnLivesAdCompleted() {
        onClickAction(ResultState.Lives_Video);
    }
    public void OnLivesCoinsClicked() {
        ScenesManager.Instance.analytics.TrackCoinsLife();
        onClickAction(ResultState.Lives_Coins);
    }
    /// <summary>
    /// Only starts the purchase; Lives_Inapp is reported separately by OnLivesInappCompleted.
    /// </summary>
    public void OnLivesInappClicked() {
        ScenesManager.Instance.inappController.BuyProductID(IAPurchaser.productIDunlimitedLives, "Buy_Life_Dialog");
    }

    public void OnLivesInappCompleted() {
        onClickAction(ResultState.Lives_Inapp);
    }

    public void OnPositiveClick()
    {
        onClickAction(ResultState.Positive);
    }
    public void OnNegativeClick()
    {
        onClickAction(ResultState.Negative);
    }

    public void ReloadButtons()
    {
        // The refill timer is hidden when lives are full.
        if(DataController.shopData.currentLives == GameConfig.MAX_LIVES_COUNT) {
            livesTimeCounter.SetActive(false);
        } else {
            livesTimeCounter.SetActive(true);
        }
        // The video button is enabled only if an ad is loaded and the reward would not push lives
        // past the cap. For example, with a cap of 5 and LIVES_FOR_VIDEO of 2, 3 lives qualify and
        // 4 do not. A disabled button loses its collider, and its first child sprite drops to half
        // alpha.
        if(AdsController.Instance.HasRewardedVideo() && (DataController.shopData.currentLives+GameConfig.LIVES_FOR_VIDEO)<=GameConfig.MAX_LIVES_COUNT) {
            videoAdBtn.GetComponent<BoxCollider>().enabled = true;
            videoAdBtn.GetChild(0).GetComponent<tk2dSlicedSprite>().color = Color.white;
        } else {
            videoAdBtn.GetComponent<BoxCollider>().enabled = false;
            videoAdBtn.GetChild(0).GetComponent<tk2dSlicedSprite>().color = halfAlpha;
        }

        // The price text sits in the fourth child; the button itself is clickable only while
        // online.
        inappBtn.GetChild(3).GetComponent<TextMeshPro>().text = IAPurchaser.GetPrice(IAPurchaser.productIDunlimitedLives);
        if(NetworkTools.i.INTERNET) {
            inappBtn.GetComponent<BoxCollider>().enabled = true;
            inappBtn.GetChild(0).GetComponent<tk2dSlicedSprite>().color = Color.white;
        } else {
            inappBtn.GetComponent<BoxCollider>().enabled = false;
            inappBtn.GetChild(0).GetComponent<tk2dSlicedSprite>().color = halfAlpha;
        }

        // The coin refill needs at least 700 coins and at most 10 current lives, since 5 are added
        // against a limit of 15 here: 10 lives pass, 11 fail.
        if(DataController.shopData.coins>= 700 && (DataController.shopData.currentLives + 5) <= 15) {
            coinsBtn.GetComponent<BoxCollider>().enabled = true;
            coinsBtn.GetChild(0).GetComponent<tk2dSlicedSprite>().color = Color.white;
        } else {
            coinsBtn.GetComponent<BoxCollider>().enabled = false;
            coinsBtn.GetChild(0).GetComponent<tk2dSlicedSprite>().color = halfAlpha;
        }
    }
}
