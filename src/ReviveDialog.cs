/*
 * Revive offer with an ad, coin or no-internet button chosen by DialogController. On show, a 3-2-1
 * countdown runs and ends by reporting Negative unless a revive result is sent first. The
 * no-internet popup pauses that countdown while it plays.
 */
using DG.Tweening;
using SmartLocalization.Editor;
using System.Collections;
using TMPro;
using UnityEngine;

public class ReviveDialog : BaseDialog
{
    [SerializeField]
    private GameObject buttonAd;
    [SerializeField]
    private GameObject buttonCoins;
    [SerializeField]
    private GameObject buttonNoInternet;

    public TextMeshPro buttonCoinsValue;
    public TextMeshPro countDownText;
    public Transform noInternetPopup;
    public TextMeshPro noInternetPopupText;
    /// <summary>
    /// While this is true the countdown holds between ticks; it is set only during the no-internet
    /// popup animation.
    /// </summary>
    private bool PAUSE_TIMER = false;

    public override void SetMessage(string message)
    {
    }

    public override void SetTitle(string title)
    {
    }

    private void OnReviveClicked()
    {
        onClickAction(ResultState.Revive);
    }

    private void OnBackClicked()
    {
        onClickAction(ResultState.Negative);
    }

    private void OnReviveAdClicked() {
        onClickAction(ResultState.Revive_Ad);
    }

    private void OnReviveNoInternetClicked() {
        PAUSE_TIMER = true;
        noInternetPopup.gameObject.SetActive(true);
        // The popup drops to y -3.63, widens to full scale, holds for 1.5 s, shrinks back to 0.2
        // wide and returns to y -2.28, then releases the timer. It ends in the resting pose that
        // ShowNoInternetBtn sets.
        noInternetPopup.DOLocalMoveY(-3.63f,0.25f).OnComplete(()=>{
            noInternetPopup.DOScaleX(1f,0.25f).OnComplete(()=>{
                noInternetPopup.DOScaleX(0.2f,0.25f).SetDelay(1.5f).OnComplete(()=>{
                    noInternetPopup.DOLocalMoveY(-2.28f,0.25f).OnComplete(()=>{
                        PAUSE_TIMER = false;
                        noInternetPopup.gameObject.SetActive(false);
                    });
                });
            });
        });
    }

    public override void OnStart()
    {
        base.OnStart();
    }

    public override IEnumerator Show(DialogCallback callback)
    {
        yield return base.Show(callback);
        StartCoroutine(CountDownTimer());
    }

    public override float Hide()
    {
        return base.Hide();
    }

    private IEnumerator CountDownTimer() {
        // Shows 3, 2 and 1 for 0.9 s each, about 2.7 s in total when not paused. A pause keeps the
        // current number on screen until the popup finishes.
        for(int i = 2; i >= 0; i-- ) {
            countDownText.text = (i+1)+string.Empty;
            yield return new WaitForSeconds(0.9f);
            while(PAUSE_TIMER) {
                yield return new WaitForEndOfFrame();
            }
        }
        while(PAUSE_TIMER) {
            yield return new WaitForEndOfFrame();
        }
        // The timeout closes the dialog like the back button does; the controller ignores it if
        // the dialog has already closed or is not Active.
        OnBackClicked();
    }

    public void ShowCoinBtn(int price) {
        noInternetPopup.gameObject.SetActive(false);
        buttonNoInternet.SetActive(false);
        buttonAd.SetActive(false);
        buttonCoins.SetActive(true);
        buttonCoinsValue.text = price+string.Empty;
    }
    public void ShowAdBtn() {
        noInternetPopup.gameObject.SetActive(false);
        buttonNoInternet.SetActive(false);
        buttonAd.SetActive(true);
        buttonCoins.SetActive(false);
    }
    public void ShowNoInternetBtn() {
        Debug.Log("Show No Internet Btn");
        buttonNoInternet.SetActive(true);
        buttonAd.SetActive(false);
        buttonCoins.SetActive(false);
        noInternetPopup.gameObject.SetActive(true);
        noInternetPopup.localScale = new Vector3(0.2f,1,1);
        noInternetPopup.localPosition = new Vector3(0, -2.28f,0);
    }
}
