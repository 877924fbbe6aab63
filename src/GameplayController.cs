/*
 * Base flow for one level of a throw-at-a-circle game. Derived controllers supply level setup, the
 * click response and the handling of throw and connect results. Awake subscribes to every pooled
 * dot, and OnDotAction routes each dot event to the matching handler. Input and the movement of
 * the circle, obstacles and positioner are toggled together through SetMove. The Return methods
 * undo a collision by clearing the shared GameDot.isCollided flag and stepping the throw
 * controller back.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;

public abstract class GameplayController : MonoBehaviour
{
    [SerializeField]
    protected ScreenGameplay screen;
    [SerializeField]
    protected DotsPool dotsPool;
    [SerializeField]
    public ThrowDotController throwController;
    [SerializeField]
    protected CircleControl circle;
    [SerializeField]
    protected ObstacleControl obstacleController;
    [SerializeField]
    protected ObstacleCircleControl obstacleCircleController;
    [SerializeField]
    protected PositionerController positionerController;

    protected TutorialItem tutorial;
    protected int level;
    protected bool bInputEnabled;
    protected CircleRotationHelper circleRotation;
    protected bool isTutorial;
    private int dotsCount;

    public int GetDotCount
    {
        get 
        { 
            return dotsCount; 
        }
    }

    public virtual void Awake()
    {
        // Subscribes once per pooled dot for the lifetime of this controller. Init reuses the same
        // dots without subscribing again.
        foreach (var dot in dotsPool.Dots)
            dot.OnDotAction += OnDotAction;
    }

    public void Init(int levelNum, Level l)
    {
        level = levelNum;
        // The pool reset and the tutorial check happen before InitLevel, and the shared collision
        // flag is cleared so throws can run again.
        dotsPool.Reset();
        bInputEnabled = true;
        CheckTutorial();
        GameDot.isCollided = false;
        InitLevel(l);
        dotsCount = l.throwDotColors.Count;
    }

    protected abstract void InitLevel(Level lvl);

    public bool ShowTutorial(DialogController.DialogAction onClose)
    {
        if (tutorial != null && isTutorial)
        {
            screen.GetDialogController().ShowText(
                onClose,
                BaseDialog.ResultState.Negative,
                LanguageManager.Instance.GetTextValue(tutorial.localizedKeyTextTitle),
                LanguageManager.Instance.GetTextValue(tutorial.localizedKeyText), 
                false
            );

            return true;
        }
        return false;
    }

    private float lastClickTime;

    public void OnClick()
    {
        if (!GameDot.isCollided && bInputEnabled)
            StartCoroutine(ClickDelay(((Time.time - lastClickTime)<.14f)?.14f-(Time.time-lastClickTime):0));
        lastClickTime = Time.time;
    }


    System.Collections.IEnumerator ClickDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log("Click delay "+delay);
        OnUserClick();
    }

    protected abstract void OnUserClick();


    private void OnDotAction(GameDot dot, GameDot.ActionType action, Collider2D[] colls, bool player2)
    {
        // Dots are shared with other controllers, so an inactive controller ignores their events.
        if (!gameObject.activeSelf)
            return;
        if (action == GameDot.ActionType.ThrowCompleted)
        {
            // Both ways a throw can end lower the in-flight counter, while ConnectComplete leaves
            // it unchanged.
            ThrowDotController.DOTS_COUNTER--;
            HandleThrowCompleted(dot);
        }
        else if (action == GameDot.ActionType.ThrowCollision)
        {
            ThrowDotController.DOTS_COUNTER--;
            HandleThrowCollision(dot, colls);
        }
        else if (action == GameDot.ActionType.ConnectComplete)
            HandleConnectCompleted(dot);
    }

    public enum GameOverType
    {
        Collision,
        Color,
        Win
    }

    protected abstract void SetGameOver(GameOverType type);
    protected abstract void HandleThrowCompleted(GameDot dot);
    protected abstract void HandleConnectCompleted(GameDot dot);
    protected abstract void CheckTutorial();

    public void SetMove(bool val, float delay = 0)
    {
        // With a delay, the same toggles run later from a coroutine.
        if (delay > 0)
            StartCoroutine(SetMoveCoroutine(val, delay));
        else
        {
            bInputEnabled = val;
            circle.SetMove(val);
            obstacleCircleController.SetMove(val);
            obstacleController.SetMove(val);
            positionerController.SetMove(val);
        }
    }

    private System.Collections.IEnumerator SetMoveCoroutine(bool val, float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        bInputEnabled = val;
        circle.SetMove(val);
        obstacleCircleController.SetMove(val);
        obstacleController.SetMove(val);
        positionerController.SetMove(val);
    }

    protected virtual void HandleThrowCollision(GameDot dot, Collider2D[] others)
    {
        // Moves the dot to the top sorting layer so it draws over others. Its pulses, and those of
        // every dot it hit, start once the cover fade ends.
        dot.SetOrderLayout("dots_top");
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundCircleLose);
        float afterDuration = circle.CoverController.FadeOut();
        dot.AnimateScale(4, afterDuration);
        for (int i = 0; i < others.Length; i++)
        {
            if (others[i].GetComponent<GameDot>() != null)
                others[i].GetComponent<GameDot>().AnimateScale(4, afterDuration);
        }
    }

    public void ReturnDotEndless()
    {
        bInputEnabled = true;
        GameDot.isCollided = false;
        throwController.StepBackEndless();
        // Movement and input come back 0.15 s later through SetMove, after the flags were cleared
        // at once.
        SetMove(true, 0.15f);
        circle.CoverController.FadeIn();
    }   

    public void ReturnDotArcade()
    {
        bInputEnabled = true;
        GameDot.isCollided = false;
        throwController.StepBackArcade();
        SetMove(true, 0.15f);
        circle.CoverController.FadeIn();
    }
}
