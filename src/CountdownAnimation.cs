using System;
using System.Collections;
using SmartLocalization;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows the time left on timerText and calls onCompleteExternal when it runs out. Id -1 counts
/// to the next life, or to the next free spin when isLuckyWheelTimer is set; ids 0-4 count down
/// the special offer of that index.
/// </summary>
public class CountdownAnimation : MonoBehaviour
{
    public TextMeshPro timerText;
    /// <summary>
    /// Set on the shop's no-spins slot, so id -1 counts to the next free spin instead of a life.
    /// </summary>
    public bool isLuckyWheelTimer;
    public Action onCompleteExternal;

    private static readonly long[] specialOfferDeltas = new long[]
    {
        GameConfig.SPECIAL_OFFER_1_DELTA_TIME_MSEC,
        GameConfig.SPECIAL_OFFER_2_DELTA_TIME_MSEC,
        GameConfig.SPECIAL_OFFER_3_DELTA_TIME_MSEC,
        GameConfig.SPECIAL_OFFER_4_DELTA_TIME_MSEC,
        GameConfig.SPECIAL_OFFER_5_DELTA_TIME_MSEC
    };

    private Coroutine countdown;

    /// <summary>
    /// Replaces any running countdown. An inactive object cannot run one, so nothing starts then.
    /// </summary>
    public void StartCountDownCoroutine(int id)
    {
        if (countdown != null)
        {
            StopCoroutine(countdown);
            countdown = null;
        }
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        countdown = StartCoroutine(CountDown(id));
    }

    private IEnumerator CountDown(int id)
    {
        bool lives = id == -1 && !isLuckyWheelTimer;
        if (lives && DataController.GetMissingLives() <= 0)
        {
            SetText(lives, LanguageManager.Instance.GetTextValue("Menu.Max"));
            countdown = null;
            yield break;
        }
        long left = GetEndTime(id) - DataController.CurrentTimeMillis;
        while (left > 0)
        {
            SetText(lives, FormatTime(left));
            yield return new WaitForSeconds(0.5f);
            left = GetEndTime(id) - DataController.CurrentTimeMillis;
        }
        SetText(lives, FormatTime(0));
        // Cleared first, so the callback may start the next countdown on this component.
        countdown = null;
        if (onCompleteExternal != null)
        {
            onCompleteExternal();
        }
    }

    private long GetEndTime(int id)
    {
        if (id == -1)
        {
            if (isLuckyWheelTimer)
            {
                return DataController.GetWheelDateInMillis();
            }
            return DataController.shopData.currentLivesStartTime + GameConfig.LIVES_REGENERATION_DELTA_TIME_MSEC;
        }
        return DataController.shopData.specialOfferCurrentStartTime + specialOfferDeltas[id];
    }

    /// <summary>
    /// The lives timer is mirrored on the buy-lives dialog.
    /// </summary>
    private void SetText(bool lives, string text)
    {
        if (timerText != null)
        {
            timerText.text = text;
        }
        if (lives && ScreenManager.Instance != null && ScreenManager.Instance.dialogController != null)
        {
            DialogBuyLives dialog = ScreenManager.Instance.dialogController.GetLivesDialog;
            if (dialog != null && dialog.timerText != null)
            {
                dialog.timerText.text = text;
            }
        }
    }

    /// <summary>
    /// mm:ss, or hh:mm:ss from one hour up; e.g. 90500 ms gives 01:31.
    /// </summary>
    private static string FormatTime(long millis)
    {
        long seconds = (millis + 999) / 1000;
        if (seconds >= 3600)
        {
            return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }
}
