/*
 * Tutorial dialog with a localized title and message, whose button reports Negative to the owner's
 * callback. SetTitle does nothing when the title or its text object is missing.
 */
using SmartLocalization.Editor;
using UnityEngine;

public class TutorialDialog : BaseDialog
{
    [SerializeField]
    private LocalizedTextPro3D textMessage;

    [SerializeField]
    private LocalizedTextPro3D textTitle;

    void OnButtonPressed()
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
        if( textTitle != null && textTitle.textObject != null )
        {
            textTitle.textObject.text = title;
        }
    }
    #endregion
}
