using System;
using Heyzap;
using UnityEngine;

/// <summary>
/// Banner, interstitial and rewarded video through Heyzap. Banners and interstitials stop once
/// ads are removed; rewarded videos stay. A rewarded video's result goes to the active screen
/// through ScreenManager, unless the caller passed its own callback.
/// </summary>
public class AdsController : MonoBehaviour
{
    public static AdsController Instance { get; private set; }

    /// <summary>
    /// Set when a fullscreen ad shows; ScenesManager clears it on the resume that follows.
    /// </summary>
    public static bool IsAdOnScreen = false;

    public string publisherId = "YOUR_HEYZAP_PUBLISHER_ID";

    private bool bannerShown;
    private Action onVideoCompleted;

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        HeyzapAds.Start(publisherId, HeyzapAds.FLAG_NO_OPTIONS);
        HZIncentivizedAd.SetDisplayListener(OnIncentivizedState);
        HZInterstitialAd.SetDisplayListener(OnInterstitialState);
        HZIncentivizedAd.Fetch();
        if (!DataController.PlayerData.IsAdsRemoved())
        {
            HZInterstitialAd.Fetch();
        }
    }

    #region BANNER
    /// <summary>
    /// Shows the bottom banner. An already shown banner is kept unless reshow is true.
    /// </summary>
    public void ShowBanner(bool reshow)
    {
        if (DataController.PlayerData.IsAdsRemoved())
        {
            return;
        }
        if (bannerShown && !reshow)
        {
            return;
        }
        HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = HZBannerShowOptions.POSITION_BOTTOM });
        bannerShown = true;
    }

    public void HideBanner()
    {
        HZBannerAd.Hide();
        bannerShown = false;
    }

    /// <summary>
    /// Called when ads are bought away: the banner goes for good.
    /// </summary>
    public void DestroyAds()
    {
        HZBannerAd.Destroy();
        bannerShown = false;
    }
    #endregion

    #region INTERSTITIAL
    public bool IsInterstitialAvailable()
    {
        return !DataController.PlayerData.IsAdsRemoved() && HZInterstitialAd.IsAvailable();
    }

    public void ShowInterstitial()
    {
        if (IsInterstitialAvailable())
        {
            HZInterstitialAd.Show();
        }
    }

    private void OnInterstitialState(string state, string tag)
    {
        if (state == "show")
        {
            IsAdOnScreen = true;
        }
        else if (state == "hide")
        {
            HZInterstitialAd.Fetch();
        }
    }
    #endregion

    #region REWARDED_VIDEO
    public bool HasRewardedVideo()
    {
        return HZIncentivizedAd.IsAvailable();
    }

    public void ShowRewardedVideo()
    {
        ShowRewardedVideo(null);
    }

    /// <summary>
    /// With onCompleted the watched video is reported to it alone, and an unfinished one to
    /// nobody. Without it the result goes to ScreenManager. With no video ready the result is
    /// unfinished at once.
    /// </summary>
    public void ShowRewardedVideo(Action onCompleted)
    {
        onVideoCompleted = onCompleted;
        if (!HZIncentivizedAd.IsAvailable())
        {
            OnIncentivizedState("incentivized_result_incomplete", null);
            return;
        }
        HZIncentivizedAd.Show();
    }

    private void OnIncentivizedState(string state, string tag)
    {
        if (state == "show")
        {
            IsAdOnScreen = true;
        }
        else if (state == "incentivized_result_complete")
        {
            Action callback = onVideoCompleted;
            onVideoCompleted = null;
            if (callback != null)
            {
                callback();
            }
            else
            {
                ScreenManager.Instance.OnVideoRewardedCompleted();
            }
        }
        else if (state == "incentivized_result_incomplete")
        {
            Action callback = onVideoCompleted;
            onVideoCompleted = null;
            if (callback == null)
            {
                ScreenManager.Instance.OnVideoRewardedInCompleted();
            }
        }
        else if (state == "hide")
        {
            HZIncentivizedAd.Fetch();
        }
    }
    #endregion

    /// <summary>
    /// True when a showing ad consumed the back key.
    /// </summary>
    public bool HeyzapBackHandle()
    {
        return HeyzapAds.OnBackPressed();
    }
}
