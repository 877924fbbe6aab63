/*
 * Base for pop-up dialogs that slide a window between a hidden and a shown position over a fading
 * background. Show waits behind any open dialog using the static DialogController.IS_THERE_DIALOG
 * flag, stores the result callback, and animates in. The dialog reaches Active only when the slide
 * finishes. Subclasses call onClickAction with a ResultState from their buttons. Hide animates out
 * over 0.3 seconds and then deactivates the object.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseDialog : MonoBehaviour
{
    public delegate void DialogCallback(ResultState result);

    public enum ResultState
    {
        Positive,
        Negative,
        Menu,
        Continue,
        Revive,
        PositiveStarsRate,
        PositiveStarsDontRate,
        Dialog,
        About,
        Instructions,
        Revive_Ad,
        Lives_Video,
        Lives_Coins,
        Lives_Inapp
    }

    public enum State
    {
        AnimIn,
        AnimOut,
        Active,
        InActive
    }

    [SerializeField]
    private tk2dBaseSprite sprBg;
    [SerializeField]
    private GameObject window;
    [SerializeField]
    private Vector3 hidePos;
    [SerializeField]
    private Vector3 showPos;

    protected DialogCallback onClickAction;

    private State currState;
    public State CurrState { get { return currState; } }

    /// <summary>
    /// Resets the dialog to its hidden starting point: background off, window at hidePos, state
    /// InActive and the object deactivated.
    /// </summary>
    public virtual void OnStart()
    {
        sprBg.gameObject.SetActive(false);
        window.transform.position = hidePos;
        currState = State.InActive;
        gameObject.SetActive(false);
    }

    protected virtual void OnShow()
    {
    }

    public virtual IEnumerator Show(DialogCallback callback)
    {
        // Outside the two networked scenes, a dialog checks every frame until no other dialog
        // holds the flag, then claims it. In those two scenes dialogs open at once and never touch
        // the flag.
        if(ScenesManager.Instance.activeScene != ScenesManager.SceneName.MultiplayerBot && ScenesManager.Instance.activeScene != ScenesManager.SceneName.NetworkGame)
        {
            while (DialogController.IS_THERE_DIALOG)
            {
                yield return new WaitForEndOfFrame();
            }
            DialogController.IS_THERE_DIALOG = true;
        }

        currState = State.AnimIn;
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundDialogIn);
        onClickAction = callback;
        gameObject.SetActive(true);
        OnShow();
        window.transform.position = hidePos;
        sprBg.gameObject.SetActive(true);
        sprBg.color = Util.SetAlphaColor(sprBg, 0f);
        DOTween.ToAlpha(() => sprBg.color, x => sprBg.color = x, 0.7f, 0.3f);
        // State becomes Active only when the slide ends, so DialogController ignores any result
        // sent during the 0.3-second in-animation.
        window.transform.DOMove(showPos, 0.3f, false).SetEase(Ease.OutBack).OnComplete(() => currState = State.Active);
    }

    public virtual float Hide()
    {
        currState = State.AnimOut;
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundDialogIn);

        DOTween.ToAlpha(() => sprBg.color, x => sprBg.color = x, 0f, 0.3f);
        window.transform.DOMove(hidePos, 0.3f, false).SetEase(Ease.InBack).OnComplete(() => {
            currState = State.InActive;
            sprBg.gameObject.SetActive(false);
            gameObject.SetActive(false);
        });
        // The returned duration equals the length of the out-tweens, so the caller can wait that
        // long before clearing its own state.
        return 0.3f;
    }

    public abstract void SetTitle(string title);
    public abstract void SetMessage(string message);

}
