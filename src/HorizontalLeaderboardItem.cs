/*
 * Shows a leaderboard page that does not scroll. Init turns off the scroll and both masks, then
 * shows either the sign-in button or the signed-in controls, according to the game services login.
 * Signing in swaps to the signed-in controls and syncs on success, or shows an error dialog on
 * failure. Signing out swaps back.
 */
using SmartLocalization;
using UnityEngine;

public class HorizontalLeaderboardItem : HorizontalScrollItem
{
    #region EXPOSED
    [SerializeField]
    private GameObject btnSignIn;
    [SerializeField]
    private GameObject goLoggedIn;
    [SerializeField]
    private tk2dBaseSprite sprLoginIcon;
    [SerializeField]
    private EndlessWindow window;
    #endregion 
    #region OVERRIDED_METHODS
    public override void Init(int numberData) {
        scroll.enabled = false;
        maskTop.gameObject.SetActive(false);
        maskBot.gameObject.SetActive(false);
        if(GameServicesController.Instance.isLoggedIn()) {
            btnSignIn.gameObject.SetActive(false);
            goLoggedIn.gameObject.SetActive(true);
        }
        else {
            btnSignIn.gameObject.SetActive(true);
            goLoggedIn.gameObject.SetActive(false);
        }
    }
    public override void HideAnim() {
        base.HideAnim();
        goLoggedIn.gameObject.SetActive(false);
        btnSignIn.gameObject.SetActive(false);
    }
    #endregion
    #region EVENT_HANDLERS
    public void OnSignInClicked() {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
        // The result arrives in a callback. The buttons change only on success, so after a failure
        // the sign-in button stays for another try.
        GameServicesController.Instance.Login(success => {
            if(success) {
                GameServicesController.Instance.SyncOnLogin();
                btnSignIn.gameObject.SetActive(false);
                goLoggedIn.gameObject.SetActive(true);
            }
            else {
                ScreenManager.Instance.dialogController.ShowText(null, BaseDialog.ResultState.Negative,
                                                                 LanguageManager.Instance.GetTextValue("Dialog.Error"),
                                                                 LanguageManager.Instance.GetTextValue("Dialog.Login.Error"), false);
            }
        });
    }
    public void OnSignOutClicked() {
        // The buttons switch as soon as SignOut is called, without waiting for any result.
        GameServicesController.Instance.SignOut();
        goLoggedIn.gameObject.SetActive(false);
        btnSignIn.gameObject.SetActive(true);
    }
    public void OnLeaderboardsClicked() {
        GameServicesController.Instance.ShowLeaderboadUI();
    }
    #endregion
}
