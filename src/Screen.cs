/*
 * Abstract base for every game screen. Show activates the GameObject, runs BeforeAnimationShow,
 * then waits for AnimationShow. Hide waits for AnimationHide, runs AfterAnimationHide, then
 * deactivates. Subclasses can rely on setup happening before the show animation and teardown after
 * the hide animation. Update routes the Escape key each frame.
 */
using UnityEngine;
using System.Collections;

public abstract class Screen : MonoBehaviour
{
    [SerializeField]
    ScreenManager.ScreenType Type;
    [SerializeField]
    protected ScreenManager manager;

    [SerializeField]
    protected AnimationController animationController;


    protected abstract IEnumerator AnimationShow();

    protected abstract IEnumerator AnimationHide();

    protected abstract void BeforeAnimationShow();

    protected abstract void AfterAnimationHide();

    protected abstract void OnBackPressed();

    public abstract void ReloadCoinsAndLivesIndicator();

    public abstract void OnPaymentsInitialized();

    public ScreenManager.ScreenType getScreenType()
    {
        return Type;
    }

    public virtual void OnPurchaseSuccess(string product)
    {
        Debug.Log("INAPP Screen base");
    }

    public virtual void OnRewardedVideoFinished()
    {

    }

    public virtual void OnRewardedVideoUnFinished()
    {

    }

    void Update()
    {
        // Escape goes to AdsController first and stops there if HeyzapBackHandle returns true. A
        // Pause dialog is closed with Continue and any other dialog with Negative. The screen's
        // own OnBackPressed runs only when no dialog is on screen.
        if( Input.GetKeyDown( KeyCode.Escape ) )
        {
            if( AdsController.Instance.HeyzapBackHandle() )
                return;

            if (manager.dialogController.GetDialogOnScreen() == DialogController.DialogType.Pause)
            {
                manager.dialogController.Hide(BaseDialog.ResultState.Continue);
            }
            else if(manager.dialogController.GetDialogOnScreen() != DialogController.DialogType.None)
            {
                manager.dialogController.Hide(BaseDialog.ResultState.Negative);
            }
            else
            {
                OnBackPressed();
            }
        }
    }

    public virtual IEnumerator Show()
    {
        // Activation has to come before StartCoroutine, because Unity cannot start a coroutine on
        // an inactive GameObject.
        gameObject.SetActive(true);
        BeforeAnimationShow();
        yield return StartCoroutine(AnimationShow());
    }

    public virtual IEnumerator Hide()
    {
        yield return StartCoroutine(AnimationHide());
        AfterAnimationHide();

        // Deactivating last lets the hide animation play on a still-visible object.
        gameObject.SetActive(false);
    }    
    
    public DialogController GetDialogController()
    {
        return manager.dialogController;
    }

    public Analytics GetAnalytics()
    {
        return manager.analytics;
    }
}
