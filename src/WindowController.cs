/*
 * Base class for a panel that toggles between a short closed form and a tall opened form, each
 * with its own content object. SetState either applies a state at once or, with animOut, starts a
 * coroutine that tweens height, button position and blocker, hides the old content, swaps the
 * content objects and shows the new content. Subclasses fill and clear the content through
 * InitStateData and HideStateData. Opening hides the main screen's side buttons, and closing
 * brings them back.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;



public abstract class WindowController : MonoBehaviour
{
    [SerializeField]
    private float closedWindowSizeY;

    [SerializeField]
    private float openedWindowSizeY;

    [SerializeField]
    protected tk2dSlicedSprite window;

    [SerializeField]
    private AnimationController goOpenedState;

    [SerializeField]
    private AnimationController goClosedState;

    /// <summary>
    /// Optional overlay that is active only while the window is opened or its fade is running.
    /// </summary>
    [SerializeField]
    private tk2dSprite sprBlocker = null;

    [SerializeField]
    private GameObject goButton;

    [SerializeField]
    protected tk2dBaseSprite sprButtonIcon;

    [SerializeField]
    private string imgIconClosed;

    [SerializeField]
    private string imgIconOpen;

    [SerializeField]
    private WindowItem crossPromoItem;

    /// <summary>
    /// Invoked when the opening height tween finishes.
    /// </summary>
    public System.Action onOpenFinished;

    public static bool isSomeWindowOpen = false;

    public enum State
    {
        Closed,
        Opened
    }

    protected State currState;

    public State CurrentState { get { return currState; } }

    public void Init(State state)
    {
        SetState(state);
    }

    public void SetState(State s, bool animOut = false)
    {
        // currState changes before any animation starts, so CurrentState and a click during the
        // tween already see the target state.
        currState = s;

        if (currState == State.Closed)
        {
            if (animOut)
            {
                StartCoroutine(AnimToClose());
            }
            else
            {
                // Instant path: height, content objects, button and icon are set with no tweens.
                window.dimensions = new Vector2(window.dimensions.x, closedWindowSizeY);
                goOpenedState.gameObject.SetActive(false);
                goClosedState.gameObject.SetActive(true);

                InitStateData(currState);

                StartCoroutine(goClosedState.Show());

                if (sprBlocker != null)
                {
                    sprBlocker.gameObject.SetActive(false);
                }

                if(goButton != null)
                {
                    // Keeps the button at the window's bottom edge, at the height divided by 100
                    // and negated: a closed height of 300 puts it at y −3.
                    goButton.transform.localPosition = new Vector3(goButton.transform.localPosition.x, -closedWindowSizeY/100, goButton.transform.localPosition.z);
                }

                if(sprButtonIcon != null)
                {
                    sprButtonIcon.SetSprite(imgIconClosed);
                }
            }
        }
        else
        {
            if (animOut)
            {
                StartCoroutine(AnimToOpen());
            }
            else
            {
                window.dimensions = new Vector2(window.dimensions.x, openedWindowSizeY);
                // The opened content is activated before InitStateData so the subclass fills it
                // while it is active. The closed content is switched off only afterwards.
                goOpenedState.gameObject.SetActive(true);

                InitStateData(currState); // set thext and components

                goClosedState.gameObject.SetActive(false);

                StartCoroutine(goOpenedState.Show());

                if (sprBlocker != null)
                {
                    sprBlocker.gameObject.SetActive(true);
                }

                if (goButton != null)
                {
                    goButton.transform.localPosition = new Vector3(goButton.transform.localPosition.x, -openedWindowSizeY/100, goButton.transform.localPosition.z);
                }

                if (sprButtonIcon != null)
                {
                    sprButtonIcon.SetSprite(imgIconOpen);
                }
            }
        }
    }

    private IEnumerator AnimToClose()
    {
        // The height and button tweens run over 0.4 s alongside the content animations, and the
        // coroutine waits only on the content animations.
        DOTween.To(() => window.dimensions, x => window.dimensions = x, new Vector2(window.dimensions.x, closedWindowSizeY), 0.4f);

        SoundManager.Instance.PlaySound(SoundManager.Instance.soundDialogIn);

        var scrMain = ((ScreenMain)ScreenManager.Instance.GetMainScreen);

        if (goButton != null)
        {
            goButton.transform.DOLocalMoveY(-closedWindowSizeY / 100, 0.4f);
        }

        if (sprBlocker != null)
        {
            sprBlocker.DOFade(0f, 0.4f);
        }

        // The opened content's data is hidden before its container plays its own hide animation.
        HideStateData(WindowController.State.Opened);

        yield return StartCoroutine(goOpenedState.Hide());

        goOpenedState.gameObject.SetActive(false);
        goClosedState.gameObject.SetActive(true);

        InitStateData(currState);


        if (sprButtonIcon != null)
        {
            sprButtonIcon.SetSprite(imgIconClosed);
        }

        yield return StartCoroutine(goClosedState.Show());

        if (sprBlocker != null)
        {
            // The blocker stays active until closed content has finished showing, which lets its
            // 0.4 s fade finish.
            sprBlocker.gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(0.15f);

        // A pending special offer (id not −1) takes priority, and the lucky wheel button shows
        // only with internet and when the shop allows it. The night theme button returns in either
        // case.
        if(ScenesManager.specialOfferToShowID != -1)
        {
            scrMain.ShowSpecialOfferButton(ScenesManager.specialOfferToShowID);
        }
        else if(NetworkTools.i.INTERNET && ShopWindow.CanShowLuckyWheel()) // if can show wheel of fortune
        {
            scrMain.ShowLuckyWheelButton();
        }

        scrMain.ShowNightThemeButton();
    }

    private IEnumerator AnimToOpen()
    {
        // The callback fires when the height reaches the opened size, whatever state the content
        // animations are in.
        DOTween.To(() => window.dimensions, x => window.dimensions = x, new Vector2(window.dimensions.x, openedWindowSizeY), 0.4f).OnComplete(() =>
        {
            if (onOpenFinished != null)
            {
                onOpenFinished();

            }
        });

        (ScreenManager.Instance.activeScreenObject as ScreenMain).HideNightThemeButton();
        (ScreenManager.Instance.activeScreenObject as ScreenMain).HideSpecialOfferButton();
        (ScreenManager.Instance.activeScreenObject as ScreenMain).HideLuckyWheelButton();

        SoundManager.Instance.PlaySound(SoundManager.Instance.soundDialogIn);

        if (goButton != null)
        {
            goButton.transform.DOLocalMoveY(-openedWindowSizeY / 100, 0.4f);
        }

        if (sprBlocker != null)
        {
            sprBlocker.gameObject.SetActive(true);
            // Alpha is reset to 0 first so the fade always starts from transparent.
            sprBlocker.color = Util.SetAlphaColor(sprBlocker, 0f);
            sprBlocker.DOFade(1f, 0.4f);
        }

        HideStateData(WindowController.State.Closed);

        // The closed content must finish hiding before the opened content is swapped in.
        yield return StartCoroutine(goClosedState.Hide());

        // A close clicked meanwhile has taken over the window.
        if (currState != State.Opened)
        {
            yield break;
        }

        goClosedState.gameObject.SetActive(false);
        goOpenedState.gameObject.SetActive(true);

        InitStateData(currState);

        if (sprButtonIcon != null)
        {
            sprButtonIcon.SetSprite(imgIconOpen);
        }

        yield return StartCoroutine(goOpenedState.Show());
    }

    public virtual void OnButtonClicked()
    {
        if(SubScreenController.IsScrolling)
        {
            return;
        }

        // Each accepted click flips the state with animation, so a second click during a tween
        // reverses it.
        if (currState == State.Closed)
        {
            SetState(WindowController.State.Opened, true);
        }
        else
        {
            SetState(WindowController.State.Closed, true);
        }
    }

    protected abstract void InitStateData(State currState);

    protected abstract void HideStateData(State currState);
}
