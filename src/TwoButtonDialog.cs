/*
 * Two-button confirmation dialog. The buttons report Positive or Negative through onClickAction,
 * and SetTitle and SetMessage write straight into the text objects.
 */
using UnityEngine;
using SmartLocalization.Editor;

public class TwoButtonDialog : BaseDialog
{

    [SerializeField]
    private LocalizedTextPro3D textMessage;

    [SerializeField]
    private LocalizedTextPro3D textTitle;

    public void OnPositiveClick()
    {
        onClickAction(ResultState.Positive);
    }

    public void OnNegativeClick()
    {
        onClickAction(ResultState.Negative);
    }

    #region Dialogs

    public override void SetMessage(string message)
    {
        textMessage.textObject.text = message;
    }

    public override void SetTitle(string title)
    {
        textTitle.textObject.text = title;
    }
    #endregion
}
