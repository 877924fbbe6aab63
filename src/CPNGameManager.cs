/*
 * Runs a networked match of three rounds between a local player and an opponent. The server picks
 * three distinct level numbers from a pool sized by the lowest player Elo, then drives every
 * client through RPCs: InitMatch first, then StartRound and FinishRound once per round, ending in
 * RpcFinishMatch. Each client finds the player objects itself, wires their finish and pin events,
 * and reports progress through CurrentState, whose setter raises OnRpcStateChanged. The first
 * finish of a round plays a star animation and then calls FinishRound; after the last round,
 * UpdateScores saves the new Elo locally and posts scores to leaderboards. Shots are animated by a
 * coroutine that decides whether the pin lands on the circle or returns to the stack.
 */
using DG.Tweening;
using GooglePlayGames;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class CPNGameManager : NetworkBehaviour {
    public enum State {
        Idle,
        PrepareForRound,
        Play,
        RoundResult,
        Finish
    }
    public delegate void OnRpcStateChangedEventHandler(CPNGameManager sender);
    public event OnRpcStateChangedEventHandler OnRpcStateChanged;

    private State currentState;
    /// <summary>
    /// The backing field is written only through this setter so that listeners are notified, and
    /// the event is raised on every assignment, even when the value does not change.
    /// </summary>
    public State CurrentState {
        get { return currentState; }
        private set {
            currentState = value;
            if (OnRpcStateChanged != null) {
                OnRpcStateChanged(this);
            }
        }
    }

    /// <summary>
    /// Set to 1 at match start and increased by each RpcNextRound.
    /// </summary>
    public int CurrentRound { get; private set; }

    [SerializeField] public CircleController circle;
    [SerializeField] private tk2dBaseSprite gradient_mask;
    [SerializeField] private SpriteRenderer star;
    [SerializeField] private ParticleSystem starParticles;

    private CPNPlayerController[] players;
    private CPNPlayerController localPlayer;
    public CPNPlayerController LocalPlayer { get { return localPlayer; } }
    private CPNPlayerController opponentPlayer;
    public CPNPlayerController OpponentPlayer { get { return opponentPlayer; } }

    /// <summary>
    /// Holds the three level numbers chosen by InitLevels; currentLevelIndex points at the level
    /// being played and is advanced by FinishRound.
    /// </summary>
    private List<int> levelNumbers;
    private int currentLevelIndex;
    private bool roundFinished;
    public bool matchInProgress = false;

    [SerializeField] private BaseDialog dialogTutorial;
    [SerializeField] private GameObject dialogTutorialButton;

    /// <summary>
    /// Signed Elo change of the local player, computed by UpdateScores.
    /// </summary>
    public int dElo;

    [Server]
    public void InitMatch() {
        InitLevels();
        RpcStateStartMatch();
    }

    [Server]
    private void InitLevels() {
        // Получить список пронумерованных уровней принадлежащих к классу (соответствующих эло-рейтингу)
        // Для класса 1 это уровни [701-715], для класса 2 это уровни [786-800] и т.д.

        levelNumbers = new List<int>();
        currentLevelIndex = 0;

        // Определить минимальный эло-рейтинг из клиентов игроков
        int minElo = int.MaxValue;
        // Every player object on every connection must carry a CPNPlayerController. With no
        // players, minElo stays int.MaxValue, which falls into the largest pool.
        foreach (NetworkConnection conn in NetworkServer.connections) {
            foreach (PlayerController player in conn.playerControllers) {
                minElo = Mathf.Min(minElo, player.gameObject.GetComponent<CPNPlayerController>().Elo);
            }
        }

        int levelCountInClass;

        // The pool grows by 15 candidates per 1000 Elo. For example, a minElo of 1500 gives 30, so
        // only the first two blocks of 15 can be drawn.
        if (minElo < 1000) {
            levelCountInClass = 15;
        }
        else if (minElo < 2000) {
            levelCountInClass = 30;
        }
        else if (minElo < 3000) {
            levelCountInClass = 45;
        }
        else {
            levelCountInClass = 60;
        }

        while (levelNumbers.Count < 3) {
            // Выбрать три случайных уникальных пронумерованных уровня
            int candidate = UnityEngine.Random.Range(0, levelCountInClass);

            // Each block of 15 candidates maps to its own range: 0-14 to 701-715, 15-29 to
            // 801-815, 30-44 to 901-915, and 45-59 to 1001-1015. For example, candidate 20 becomes
            // 806.
            if (candidate < 15) {
                candidate += 701;
            }
            else if (candidate < 30) {
                candidate += 786;
            }
            else if (candidate < 45) {
                candidate += 871;
            } 
            else {
                candidate += 956;
            }

            // Duplicates are dropped and redrawn, so the loop ends only once three distinct
            // numbers exist; since every pool holds at least 15 candidates, it always ends.
            if (!levelNumbers.Contains(candidate)) {
                levelNumbers.Add(candidate);
            }
        }
    }

    /// <summary>
    /// Runs on every client and depends on both player objects already being in the scene, since
    /// localPlayer and opponentPlayer come from whatever FindObjectsOfType returns.
    /// </summary>
    [ClientRpc]
    private void RpcStateStartMatch() {
        CurrentRound = 1;
        matchInProgress = true;

        // Ищем игроков на сцене
        players = FindObjectsOfType<CPNPlayerController>();
        foreach (CPNPlayerController player in players) {
            // Каждому игроку задаём круг для взаимодействия
            player.circle = circle;
            // Помечаем локального и удаленного игроков
            if (player.isLocalPlayer) {
                localPlayer = player;
            } else {
                opponentPlayer = player;
            }
            // Подписываемся на события выигрыша/проигрыша
            player.OnFinished += (sender) => {
                // roundFinished makes only the first OnFinished of a round start the star animation
                // and FinishRound. Later finishes in the same round are ignored until
                // RpcStateStartRound clears it.
                if (!roundFinished)
                {
                    // Against a bot, analytics record the level, whether the non-bot side
                    // finished, and the dots left by the side that did not finish. The bot is then
                    // stopped from shooting.
                    if (OpponentPlayer.isBot)
                    {
                        ScenesManager.Instance.analytics.TrackBotStrength(levelNumbers[currentLevelIndex], !sender.isBot, sender.isBot ? LocalPlayer.DotsLeft : OpponentPlayer.DotsLeft);
                        OpponentPlayer.canShoot = false;
                    }
                    
                    roundFinished = true;

                    circle.isRotating = false;
                    localPlayer.canShoot = false;

                    // The mask starts fully transparent and the star starts at zero scale, 1.8
                    // units above centre, so the sequence can fade and grow them from nothing.
                    gradient_mask.gameObject.SetActive(true);
                    gradient_mask.color = new Color(gradient_mask.color.r, gradient_mask.color.g, gradient_mask.color.b, 0);
                    star.gameObject.SetActive(true);
                    star.transform.localPosition = Vector3.up * 1.8f;
                    star.transform.localScale = Vector3.zero;

                    // The steps run in order: a 0.4 s mask fade, a 0.3 s grow to 1.5, a 0.3 s
                    // shrink to 0.75, and a 0.2 s pause. Then a 0.3 s shrink to 0.36 runs together
                    // with a move onto the finisher's state bar, so the star arrives after 1.5 s
                    // and FinishRound runs 0.75 s later.
                    Sequence starSequence = DOTween.Sequence();
                    starSequence.Append(gradient_mask.DOFade(1, 0.4f));
                    starSequence.Append(star.transform.DOScale(1.5f, 0.3f));
                    starSequence.Append(star.transform.DOScale(0.75f, 0.3f));
                    starSequence.AppendInterval(0.2f);
                    starSequence.Append(star.transform.DOScale(0.36f, 0.3f));
                    starSequence.Join(star.transform.DOMove(sender.stateBar.CurrentStarPosition, 0.3f));
                    // The star is hidden, and the bar gains its star, only when the flight ends,
                    // with particles played at the star's final position.
                    starSequence.AppendCallback(() => {
                        starParticles.transform.position = star.transform.position;
                        starParticles.Play();
                        star.gameObject.SetActive(false);
                        sender.stateBar.AddStar();
                    });
                    starSequence.AppendInterval(0.75f);
                    starSequence.AppendCallback(() => FinishRound());
                }
            };
            // The wait is whatever remains of the circle's smoothing time, so a pin reported with
            // pinTime equal to SmoothTime is added with zero wait.
            player.OnAddPinToCircle += (sender, pin, angle, pinTime) => {
                float wait = circle.SmoothTime - pinTime;
                circle.AddPin(pin, angle, wait);
            };
        }

        // Подписываемся на выстрел локального игрока, чтобы рассылать всем другим игрокам информацию о выстреле
        localPlayer.OnShoot += OnPlayerShoot;

        CurrentState = State.PrepareForRound;
    }

    /// <summary>
    /// Must follow InitMatch, since it reads levelNumbers at currentLevelIndex.
    /// </summary>
    [Server]
    public void StartRound() {
        RpcStateStartRound(levelNumbers[currentLevelIndex]);
    }

    [ClientRpc]
    private void RpcStateStartRound(int lvlNumber) {
        // Загружаем уровень
        Level level = DataController.Load(lvlNumber, string.Empty);

        // Cleared before anyone can finish again, so the next first OnFinished starts the star
        // animation.
        roundFinished = false;

        // Сбрасываем пул гвоздей
        CPNPlayerController.PinsPool.Reset();

        // Инициализируем круг и препятствия на нём
        circle.Init(level.circle, level.circleObstacles, isServer ? 0 : 180);

        gradient_mask.gameObject.SetActive(false);
        star.gameObject.SetActive(false);
        // Сраспавнить всех игроков на сцене
        foreach (CPNPlayerController player in players) {
            player.InitDots(level);
        }
        dialogTutorial.OnStart();
        
        // State becomes Play before input is enabled. Rotation and shooting start either
        // immediately or only once the tutorial dialog is closed.
        CurrentState = State.Play;
        // A stored 0 means the tutorial has not been completed; OnDialogCallback stores 1, so
        // later rounds skip it.
        if (ZPlayerPrefs.GetInt(Keys.KEY_PLAYER_TUTORIAL, 0, true) == 0) {
            StartCoroutine(dialogTutorial.Show(OnDialogCallback));
            dialogTutorial.SetTitle("HOW TO PLAY");
            dialogTutorialButton.SetActive(false);
            // The dialog's button stays hidden for the first 18 seconds, then scales in.
            StartCoroutine(WaitForButton());
        }
        else {
            circle.isRotating = true;
            LocalPlayer.canShoot = true;
            OpponentPlayer.canShoot = true;
        }
    }

    /// <summary>
    /// Closing the tutorial with any result marks it as seen and starts the round that
    /// RpcStateStartRound left paused.
    /// </summary>
    private void OnDialogCallback(BaseDialog.ResultState result) {
        ZPlayerPrefs.SetInt(Keys.KEY_PLAYER_TUTORIAL, 1);
        dialogTutorial.Hide();
        circle.isRotating = true;
        LocalPlayer.canShoot = true;
        OpponentPlayer.canShoot = true;
    }

    private IEnumerator WaitForButton() {
        yield return new WaitForSeconds(18f);
        dialogTutorialButton.SetActive(true);
        dialogTutorialButton.transform.localScale = Vector3.zero;
        dialogTutorialButton.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
    }

    [Server]
    public void FinishRound() {
        // The index is advanced before the check, so with three levels the first two calls start
        // the next round and the third ends the match.
        if (++currentLevelIndex < levelNumbers.Count) {
            RpcNextRound();
        }
        else {
            ScenesManager.Instance.analytics.TrackMultiplayerLevelCompleted(OpponentPlayer.isBot, true);
            RpcFinishMatch();
        }
    }

    [ClientRpc]
    private void RpcNextRound() {
        // Stops play until the next StartRound, and the change back to PrepareForRound lets
        // listeners set up the next round.
        circle.isRotating = false;
        localPlayer.canShoot = false;
        CurrentRound++;
        CurrentState = State.PrepareForRound;
    }

    [ClientRpc]
    private void RpcFinishMatch() {
        circle.isRotating = false;
        localPlayer.canShoot = false;
        // Uses the star counts on the state bars at the end of the last round.
        UpdateScores(localPlayer.stateBar.Stars, opponentPlayer.stateBar.Stars);
        CurrentState = State.Finish;
    }

    public void UpdateScores(int localPlayerStars, int opponentPlayerStars)
    {
        matchInProgress = false;
        // The base change is 30 plus a tenth of the Elo gap, truncated toward zero, then clamped
        // to 20..40. Example: local 1200 against opponent 1350 gives 30 + 15 = 45, clamped to 40.
        dElo = 30 + (opponentPlayer.Elo - localPlayer.Elo) / 10;
        if (dElo > 40)
        {
            dElo = 40;
        } 
        else if (dElo < 20)
        {
            dElo = 20;
        }
        
        // The sign is positive only for strictly more stars, so a tie counts as a loss, and the
        // local star count is always added. Continuing the example, winning 2 to 1 gives 40 + 2 =
        // 42, while losing 1 to 2 gives -40 + 1 = -39.
        dElo = dElo * ((localPlayerStars > opponentPlayerStars) ? 1 : -1) + localPlayerStars;

        // Keeps the stored Elo from going below zero, so a player at 25 who loses 39 ends at 0.
        if (localPlayer.Elo + dElo < 0)
        {
            dElo = -localPlayer.Elo;
        }
        
        int newElo = localPlayer.Elo + dElo;
        ZPlayerPrefs.SetInt(Keys.KEY_PLAYER_ELO, newElo);
        


        var scoreCloud = new PlayerScore
        {
            playername = localPlayer.Name,
            playerid = GooglePlayGames.PlayGamesPlatform.Instance.GetUserId(),
            points = newElo
        };

        // The all-time entry is posted only when the user id is not "0", and a failed post is only
        // logged.
        if (scoreCloud.playerid != "0")
        { 
            Playtomic.Leaderboards.saveAllTimeScore(scoreCloud,
            response =>
            {
                if (!response.success)
                {
                    Debug.LogError(response.errorcode + ": " + response.errormessage);
                }

            });
        }

        long nStars = localPlayerStars;

        var options = new CPPLeaderboardsOptions
        {
            countBefore = 0,
            countAfter = 0,
            loggeduserid = GooglePlayGames.PlayGamesPlatform.Instance.GetUserId(),
            recordType = "weekly"
        };

        // Fetches only the user's own weekly row (no rows before or after) and adds its points to
        // this match's stars before saving the weekly score. If the fetch fails, the match stars
        // alone are saved. All of this completes asynchronously after UpdateScores returns.
        Playtomic.Leaderboards.ListWithUser(options, (scores, numscores, rowsBefore, rowsAfter, millisToReset, response) =>
        {
            if (response.success)
            {
                nStars += scores[0].points;
            }
            else
            {
                Debug.LogError(response.errorcode + ": " + response.errormessage);
            }

            var scoreCloud2 = new PlayerScore
            {
                playername = localPlayer.Name,
                playerid = GooglePlayGames.PlayGamesPlatform.Instance.GetUserId(),
                points = nStars
            };

            if (scoreCloud2.playerid != "0")
            {
                Playtomic.Leaderboards.saveWeeklyScore(scoreCloud2,
                    response2 =>
                    {
                        if (!response2.success)
                        {
                            Debug.LogError(response2.errorcode + ": " + response2.errormessage);
                        }

                    });
            }
        });
    }

    private void OnPlayerShoot(CPNPlayerController sender, GamePin pin) {
        StartCoroutine(Shoot(sender, pin));
    }

    /// <summary>
    /// The throw index is read once at shot time and used for whichever outcome follows.
    /// </summary>
    private IEnumerator Shoot(CPNPlayerController sender, GamePin pin) {
        int pinIndex = sender.CurrThrowIdx;
        Collider2D[] colliders = null;
        bool inFlight = true;
        // The pin rises 25 units per second and is clamped to FinalPinPosition on the frame it
        // would pass it, which ends the loop.
        while (inFlight && pin.transform.position.y < circle.FinalPinPosition) {
            yield return null;
            pin.transform.position += Vector3.up * 25 * Time.deltaTime;
            if (pin.transform.position.y > circle.FinalPinPosition) {
                inFlight = false;
                pin.transform.position = new Vector3(pin.transform.position.x, circle.FinalPinPosition, pin.transform.position.z);
            }
            // Any overlap within radius 0.33 of the pinhead on the DotsCollision layer ends the
            // shot at once: the loss sound plays and the pin returns to the stack.
            colliders = Physics2D.OverlapCircleAll(pin.Pinhead.transform.position, 0.33f, 1 << LayerMask.NameToLayer("DotsCollision"));
            foreach (var collider in colliders) {
                SoundManager.Instance.PlaySound(SoundManager.Instance.soundCircleLose);
                sender.AddPinToStack(pinIndex);
                yield break;
            }
        }
        // A pin that reaches the circle sticks only if its color matches the circle's current
        // color or its color type is -2 or -3. It is placed at the negated current rotation;
        // otherwise it returns to the stack with the loss sound.
        if (circle.CurrentColor == pin.ColorType || pin.ColorType == -2 || pin.ColorType == -3) {
            sender.AddPinToCircle(pinIndex, -circle.CurrentRotation, circle.SmoothTime);
        } else {
            SoundManager.Instance.PlaySound(SoundManager.Instance.soundCircleLose);
            sender.AddPinToStack(pinIndex);
        }
    }
}
