using System.Collections;
using UnityEngine;

/// <summary>
/// Campaign and bonus play: the level's dots are thrown in order, each must land on its own colour,
/// and the level is won when the last one has landed.
/// </summary>
public class ArcadeController : GameplayController
{
    /// <summary>
    /// Pause after the result, so its animation is seen before the screen hands over.
    /// </summary>
    private const float ResultDelay = 0.6f;

    private bool isGameOver;

    protected override void CheckTutorial()
    {
        tutorial = DataController.Tutorials.GetTutorial(level);
        isTutorial = tutorial != null && !DataController.PlayerData.IsTutorialSeen(level);
    }

    /// <summary>
    /// The pool's first dots form the throw queue, the next ones are the circle's start dots.
    /// </summary>
    protected override void InitLevel(Level lvl)
    {
        isGameOver = false;

        circleRotation = new CircleRotationHelper();
        circleRotation.Init(lvl.circle.rotations, lvl.circle.seconds, lvl.circle.changeRotationOnThrow);
        circle.Init(lvl.circle, circleRotation);
        circle.InitDots(dotsPool.Dots.GetRange(lvl.throwDotColors.Count, lvl.circle.dots.Count), lvl.circle);

        obstacleCircleController.Init(lvl.circleObstacles, lvl.circle.changeRotationOnThrow);
        obstacleController.Init(lvl.circle.obstacles);
        positionerController.Init(lvl.circle.positioner);

        throwController.Init(dotsPool.Dots.GetRange(0, lvl.throwDotColors.Count), lvl.throwDotColors);
    }

    protected override void OnUserClick()
    {
        // The click may come after a delay, when the game has already stopped.
        if (!bInputEnabled || GameDot.isCollided)
            return;

        int thrown = throwController.currentThrow;
        throwController.ThrowDot(positionerController);
        if (throwController.currentThrow > thrown)
        {
            // Only a running game throws, so this also clears the flag after a revive.
            isGameOver = false;
            circleRotation.OnThrow();
            obstacleCircleController.ChangeRotation();
        }
    }

    protected override void HandleThrowCompleted(GameDot dot)
    {
        if (isGameOver)
            return;

        int color = circle.GetCurrentColor(0);
        dot.ChangeRainbowTo(color);
        if (dot.ColorType == color)
        {
            circle.AddDot(dot);
            if (throwController.WasLastThrown())
                SetGameOver(GameOverType.Win);
        }
        else
        {
            dot.SetOrderLayout("dots_top");
            SoundManager.Instance.PlaySound(SoundManager.Instance.soundCircleLose);
            dot.AnimateColor(color, circle.CoverController.FadeOut());
            SetGameOver(GameOverType.Color);
        }
    }

    protected override void HandleThrowCollision(GameDot dot, Collider2D[] others)
    {
        if (isGameOver)
            return;

        base.HandleThrowCollision(dot, others);
        SetGameOver(GameOverType.Collision);
    }

    /// <summary>
    /// A start dot has reached its angle; it is added again so its angle is stored.
    /// </summary>
    protected override void HandleConnectCompleted(GameDot dot)
    {
        circle.AddDot(dot);
    }

    protected override void SetGameOver(GameOverType type)
    {
        isGameOver = true;
        SetMove(false);
        StartCoroutine(GameOverDelay(type));
    }

    private IEnumerator GameOverDelay(GameOverType type)
    {
        if (type == GameOverType.Win)
        {
            yield return new WaitForSeconds(ResultDelay);
            screen.SetWin();
        }
        else
        {
            yield return new WaitForSeconds(CoverControl.FadeTime + ResultDelay);
            screen.SetLose();
        }
    }
}
