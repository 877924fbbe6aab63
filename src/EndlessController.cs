using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Endless play (level -1): the pool is the throw queue and the generator colours it. A dot that
/// lands on its colour scores one and joins the circle; once only MinQueue dots would be left to
/// throw, the oldest circle dot goes back to the end of the queue with the next colour, so the pool
/// never runs out. The first wrong colour or collision ends the run.
/// </summary>
public class EndlessController : GameplayController
{
    private const float ResultDelay = 0.6f;
    private const int MinQueue = 3;
    private static readonly GameServicesController.Achievement[] ScoreAchievements =
    {
        GameServicesController.Achievement.score100, GameServicesController.Achievement.score200,
        GameServicesController.Achievement.score300, GameServicesController.Achievement.score400
    };

    private EndlessThrowGenerator generator;
    private bool isGameOver;
    private bool isPlayCounted;
    private int score;
    private float timePlayed;
    private Queue<GameDot> circleDots = new Queue<GameDot>();
    private int maxCircleDots;

    public override void Awake()
    {
        base.Awake();
        generator = new EndlessThrowGenerator(dotsPool);
    }

    /// <summary>
    /// The endless tutorial shows until the first run has ended.
    /// </summary>
    protected override void CheckTutorial()
    {
        tutorial = DataController.Tutorials.GetTutorial(level);
        isTutorial = tutorial != null && DataController.PlayerData.EndlessNumOfPlays == 0;
    }

    /// <summary>
    /// Start dots of the circle, if any, are taken from the end of the pool.
    /// </summary>
    protected override void InitLevel(Level lvl)
    {
        isGameOver = false;
        isPlayCounted = false;
        score = 0;
        timePlayed = 0;
        screen.SetScoreText(score);

        int queueCount = dotsPool.Dots.Count - lvl.circle.dots.Count;
        circleDots.Clear();
        maxCircleDots = queueCount - MinQueue;

        circleRotation = new CircleRotationHelper();
        circleRotation.Init(lvl.circle.rotations, lvl.circle.seconds, lvl.circle.changeRotationOnThrow);
        circle.Init(lvl.circle, circleRotation);
        circle.InitDots(dotsPool.Dots.GetRange(queueCount, lvl.circle.dots.Count), lvl.circle);

        obstacleCircleController.Init(lvl.circleObstacles, lvl.circle.changeRotationOnThrow);
        obstacleController.Init(lvl.circle.obstacles);
        positionerController.Init(lvl.circle.positioner);

        generator.Init(isTutorial);
        throwController.InitEndless(dotsPool.Dots.GetRange(0, queueCount), generator.StartColors);
    }

    private void Update()
    {
        if (!isGameOver && circle.IsMoving)
            timePlayed += Time.deltaTime;
    }

    protected override void OnUserClick()
    {
        if (!bInputEnabled || GameDot.isCollided)
            return;

        isGameOver = false;
        throwController.ThrowDotEndless(positionerController);
        circleRotation.OnThrow();
        obstacleCircleController.ChangeRotation();
    }

    protected override void HandleThrowCompleted(GameDot dot)
    {
        if (isGameOver)
            return;

        int color = circle.GetCurrentColor(0);
        dot.ChangeRainbowTo(color);
        if (dot.ColorType == color)
        {
            score++;
            screen.SetScoreText(score);
            circle.AddDot(dot);
            circleDots.Enqueue(dot);
            if (circleDots.Count > maxCircleDots)
            {
                GameDot oldest = circleDots.Dequeue();
                // Only dots on the circle collide.
                oldest.GetComponent<CircleCollider2D>().enabled = false;
                throwController.AddEndlessDot(oldest, generator.GetNextColor());
            }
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

    protected override void HandleConnectCompleted(GameDot dot)
    {
        circle.AddDot(dot);
    }

    /// <summary>
    /// A revived run ends again later; the play is counted once, the top score and the score
    /// achievements (score100 at 100 and so on) at every end, plays100 at the 100th run.
    /// </summary>
    protected override void SetGameOver(GameOverType type)
    {
        isGameOver = true;
        SetMove(false);

        if (score > DataController.PlayerData.GetTopScore())
            DataController.PlayerData.SetTopScore(score);
        if (!isPlayCounted)
        {
            isPlayCounted = true;
            DataController.PlayerData.IncreaseEndlessPlays();
            if (DataController.PlayerData.EndlessNumOfPlays >= 100)
                GameServicesController.Instance.UnlockAchievement(GameServicesController.Achievement.plays100);
        }
        for (int i = 0; i < ScoreAchievements.Length; i++)
        {
            if (score >= (i + 1) * 100)
                GameServicesController.Instance.UnlockAchievement(ScoreAchievements[i]);
        }

        StartCoroutine(GameOverDelay());
    }

    private IEnumerator GameOverDelay()
    {
        yield return new WaitForSeconds(CoverControl.FadeTime + ResultDelay);
        screen.SetEndlessOver(score, timePlayed);
    }
}
