/*
 * Owns every dialog instance and routes each show and close through one active slot. Each Show
 * method passes four things to Init: the caller's close callback, the result to use for a
 * background tap, the dialog type and the instance. It then starts that dialog's Show coroutine
 * with OnDialogCallback as its button callback. When a result arrives, the active dialog is hidden
 * only if it is fully Active. The controller then waits out the hide animation and clears its slot
 * and the shared IS_THERE_DIALOG flag. Only after that does it invoke the caller's callback with
 * the result.
 */
using System.Collections;
using UnityEngine;

public class DialogController : MonoBehaviour
{
    public delegate void DialogAction(BaseDialog.ResultState result);

    public enum DialogType
    {
        None,
        Pause,
        Revive,
        Text,
		Rate,
		Settings,
        TwoButton,
        PlayerInfo,
		LuckyWheel,
        BuyLives,
    }

    //ESTA VARIABLE INDICA SI ESTA CARGADO O NO EL DIALOGO.
    public static bool IS_THERE_DIALOG = false;

    [SerializeField]
    private BaseDialog dialogPause;
    [SerializeField]
    private BaseDialog dialogTutorial;
    [SerializeField]
    private BaseDialog dialogRate;
    [SerializeField]
    private BaseDialog dialogSettings;
    [SerializeField]
    private BaseDialog dialogTwoButton;
    [SerializeField]
    private BaseDialog dialogPlayerInfo;
    [SerializeField]
    private BaseDialog dialogLuckyWheel;
    [SerializeField]
    private BaseDialog dialogRevive;
    [SerializeField]
    private BaseDialog dialogBuyLives;

    private BaseDialog activeDialog;
    public DialogType currDialog;
    private BaseDialog.ResultState backgroundResult;
    protected DialogAction onDialogClose;

    public BaseDialog GetCurrentDialog => activeDialog;
    /// <summary>
    /// A direct cast; it throws InvalidCastException if the serialized dialog is not a
    /// DialogBuyLives.
    /// </summary>
    public DialogBuyLives GetLivesDialog => (DialogBuyLives)dialogBuyLives;

    /// <summary>
    /// Each listed dialog is activated and then reset through OnStart, which leaves it hidden and
    /// InActive before any Show.
    /// </summary>
    private void Awake()
    {
        dialogPause.gameObject.SetActive(true);
        dialogTutorial.gameObject.SetActive(true);
        dialogRate.gameObject.SetActive(true);
        dialogSettings.gameObject.SetActive(true);
        dialogPlayerInfo.gameObject.SetActive(true);
        dialogLuckyWheel.gameObject.SetActive(true);
        dialogRevive.gameObject.SetActive(true);

        dialogPause.OnStart();
        dialogTutorial.OnStart();
        dialogRate.OnStart();
        dialogSettings.OnStart();
        dialogPlayerInfo.OnStart();
        dialogLuckyWheel.OnStart();
        dialogRevive.OnStart();

        activeDialog = null;
        currDialog = DialogType.None;
    }

    public void ShowPause(DialogAction onDialogClose, BaseDialog.ResultState resultBackground)
    {
        Init(onDialogClose, resultBackground, DialogType.Pause, dialogPause);
        StartCoroutine(dialogPause.Show(OnDialogCallback));
    }

    public void ShowSettings(DialogAction onDialogClose, BaseDialog.ResultState resultBackground)
    {
        Init(onDialogClose, resultBackground, DialogType.Settings, dialogSettings);
        StartCoroutine(dialogSettings.Show(OnDialogCallback));
    }

	public void ShowLuckyWheel(DialogAction onDialogClose, BaseDialog.ResultState resultBackground)
	{
		Init(onDialogClose, resultBackground, DialogType.LuckyWheel, dialogLuckyWheel);
		StartCoroutine(dialogLuckyWheel.Show(OnDialogCallback));
	}

	public void ShowRevive(DialogAction onDialogClose, BaseDialog.ResultState resultBackground, int reviveValue)
    {
        Init(onDialogClose, resultBackground, DialogType.Revive, dialogRevive);
        StartCoroutine(dialogRevive.Show(OnDialogCallback));
        // A reviveValue of -1 selects the ad path, which falls back to a no-internet button when
        // no rewarded video or connection is available. Any other value is shown as the coin
        // price.
        if(reviveValue == -1) {
            if(AdsController.Instance.HasRewardedVideo() && NetworkTools.i.INTERNET) {
                ((ReviveDialog)dialogRevive).ShowAdBtn();
            } else {
                ((ReviveDialog)dialogRevive).ShowNoInternetBtn();
            }
        } else {
            ((ReviveDialog)dialogRevive).ShowCoinBtn(reviveValue);
        }
    }

    public void ShowBuyLives(DialogAction onDialogClose, BaseDialog.ResultState resultBackground) {
        // The buttons are refreshed before showing so that their enabled states match current
        // lives, coins and connectivity.
        ScreenManager.Instance.dialogController.GetLivesDialog.ReloadButtons();
        Init(onDialogClose, resultBackground, DialogType.BuyLives, dialogBuyLives);
        StartCoroutine(dialogBuyLives.Show(OnDialogCallback));
    }

    public void ShowText(DialogAction onDialogClose, BaseDialog.ResultState resultBackground, string title, string message, bool twoButtons = false)
    {
        // Both variants share DialogType.Text. The text is set right after the coroutine starts,
        // so it is in place even while Show is still waiting for another dialog to close.
        if(!twoButtons) {
            Init(onDialogClose, resultBackground, DialogType.Text, dialogTutorial);
            StartCoroutine(dialogTutorial.Show(OnDialogCallback));
            dialogTutorial.SetMessage(message);
            dialogTutorial.SetTitle(title);
        } else {
            Init(onDialogClose, resultBackground, DialogType.Text, dialogTwoButton);
            StartCoroutine(dialogTwoButton.Show(OnDialogCallback));
            dialogTwoButton.SetMessage(message);
            dialogTwoButton.SetTitle(title);
        }
    }
    
	public void ShowPlayerInfo(DialogAction onDialogClose, BaseDialog.ResultState resultBackground)
    {
      Init(onDialogClose, resultBackground, DialogType.PlayerInfo, dialogPlayerInfo);
      ((PlayerInfoDialog)dialogPlayerInfo).Init();
      StartCoroutine(dialogPlayerInfo.Show(OnDialogCallback));
    }
    
    public void ShowRate(DialogAction onDialogClose, BaseDialog.ResultState resultBackground)
    {
      Init(onDialogClose, resultBackground, DialogType.Rate, dialogRate);
      StartCoroutine(dialogRate.Show(OnDialogCallback));
    }

    /// <summary>
    /// Closes through the same path as a button press, so it does nothing unless the active dialog
    /// is fully Active.
    /// </summary>
    public void Hide(BaseDialog.ResultState result)
    {
        OnDialogCallback(result);
    }

    private void Init(DialogAction onDialogClose, BaseDialog.ResultState resultBackground, DialogType type, BaseDialog dialog)
    {
        backgroundResult = resultBackground;
        this.onDialogClose = onDialogClose;
        currDialog = type;
        activeDialog = dialog;
    }

    public DialogType GetDialogOnScreen()
    {
        return currDialog;
    }

    private void OnDialogCallback(BaseDialog.ResultState result)
    {
        StartCoroutine(HideAndCallback(result));
    }

    private IEnumerator HideAndCallback(BaseDialog.ResultState result)
    {
        // A result is dropped if no dialog is active or if the dialog is animating in or out. A
        // double tap therefore cannot close the dialog twice or fire the callback twice.
        if (activeDialog != null && activeDialog.CurrState == BaseDialog.State.Active)
        {
            yield return StartCoroutine(HideCoroutine());
            if (onDialogClose != null)
            {
                onDialogClose(result);
            }
        }
    }

    private IEnumerator HideCoroutine()
    {
        // currDialog is cleared before the out-animation starts, so GetDialogOnScreen reports None
        // while the dialog is still sliding away.
        currDialog = DialogType.None;
        // Waits for the duration Hide returns, then frees the slot and the shared flag so a
        // waiting dialog's Show can proceed.
        yield return new WaitForSeconds(activeDialog.Hide());
        activeDialog = null;
        IS_THERE_DIALOG = false;
    }

    private void OnBackgroundClicked()
    {
      // Rate and LuckyWheel ignore background taps; other dialogs close with the background result
      // recorded by Init.
      if(currDialog != DialogType.Rate && currDialog != DialogType.LuckyWheel)
      {
        OnDialogCallback(backgroundResult);
      }
    }
}
