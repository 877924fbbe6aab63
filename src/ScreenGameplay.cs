/*
 * Runs one round of arcade, bonus or endless play and then routes to the Result screen.
 * BeforeAnimationShow reads the level, path and bonus flag from manager.extras, loads the level,
 * picks the arcade or endless GameplayController and sets the HUD. AnimationShow then shows a
 * tutorial or starts movement. SetWin, SetLose and SetEndlessOver write result flags back into
 * manager.extras, then either go to results or offer a revive paid in coins or with a rewarded
 * video. The static INPUT_LOCK and REVIVE flags carry the revive state.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

public class ScreenGameplay : Screen
{
    /// <summary>
    /// Set true when the revive dialog opens, and set false in BeforeAnimationShow and at the end
    /// of GoToResult. While it is true, OnInput drops every click.
    /// </summary>
    public static bool INPUT_LOCK = false;

    [SerializeField]
    private GameplayController gameArcade;
    [SerializeField]
    private GameplayController gameEndless;

    [SerializeField]
    private TMPro.TextMeshPro textLevel;
    [SerializeField]
    private TMPro.TextMeshPro textScore;
    [SerializeField]
    private TMPro.TextMeshPro textHighscore;

    private int level;
    private string levelPath;
    private bool isBonus;
    GameplayController activeController;

    private Level levelData;

    /// <summary>
    /// Reset to 0 for each round and raised in Revive. Once it exceeds 2, lose paths go straight to
    /// results. A video revive sets it to 3 so that no further revive is offered.
    /// </summary>
    private int reviveCount;

    public TMPro.TextMeshPro coinsText;

    /// <summary>
    /// Coin cost of the pending revive, or -1 when the player's coins do not cover it. It is passed
    /// to the dialog and to ReviveDelay, which skips payment at -1.
    /// </summary>
    private int reviveValue = -1;

    /// <summary>
    /// True only while the revive dialog awaits an answer; the dialog callback clears it for every
    /// result.
    /// </summary>
    public static bool REVIVE;

    protected override void BeforeAnimationShow()
    {
        HideCoins();

        INPUT_LOCK = false;
        SoundManager.Instance.PlayMusic();

        // All three keys must already be in extras before this screen shows, because ScrData
        // getters throw on a missing key.
        levelPath = manager.extras.GetString(Keys.KEY_LEVEL_PATH);
        level = manager.extras.GetInt(Keys.KEY_PLAYING_LEVEL);
        isBonus = manager.extras.GetBool(Keys.KEY_BONUS_MODE);
        reviveCount = 0;

        levelData = DataController.Load(level, levelPath);

        AdsController.Instance.ShowBanner(false);
        
        // Level -1 means endless. Otherwise isBonus picks bonus over arcade, and both of those
        // share gameArcade.
        if (level == -1)
        {
            manager.analytics.TrackScreen("Gameplay - Endless");
            gameArcade.gameObject.SetActive(false);
            gameEndless.gameObject.SetActive(true);
            activeController = gameEndless;
            SetUIEndless();
        }
        else if (!isBonus)
        {
            manager.analytics.TrackScreen("Gameplay - Arcade");
            gameArcade.gameObject.SetActive(true);
            gameEndless.gameObject.SetActive(false);
            activeController = gameArcade;
            SetUIArcade();
            // The first-level event fires only in the first session and only for level 1.
            if (DataController.AnalyticsData.SessionCounter == 1 && level == 1)
            {
                manager.analytics.TrackFirstLevel();
            }
        }
        else
        {
            manager.analytics.TrackScreen("Gameplay - Bonus");
            gameArcade.gameObject.SetActive(true);
            gameEndless.gameObject.SetActive(false);
            activeController = gameArcade;
            SetUIBonus();
        }
        // Runs after exactly one branch above has assigned activeController.
        activeController.Init(level, levelData);
       
    }

    protected override IEnumerator AnimationShow()
    {
        yield return StartCoroutine(animationController.Show());

        // When ShowTutorial returns false, play starts at once; otherwise OnTutorialClose starts
        // it when the tutorial dialog closes.
        if ( !activeController.ShowTutorial(OnTutorialClose) )
        {
            StartGame();
        }
    }

    private void OnTutorialClose(BaseDialog.ResultState res)
    {
        // Tutorials are marked seen only for numbered levels, because endless uses -1.
        if (level != -1)
        {
            DataController.PlayerData.CheckTutorialAsSeen(level);
        }
        StartGame();
    }

    protected override IEnumerator AnimationHide()
    {        
        yield return StartCoroutine(animationController.Hide());
    }

    protected override void AfterAnimationHide()
    {
    }

    protected override void OnBackPressed()
    {
        OnPausePressed();
    }

    public void OnPausePressed()
    {
        // Pause is ignored while a TwoButton or Revive dialog is current, so it cannot replace
        // them.
        if (manager.dialogController.currDialog == DialogController.DialogType.TwoButton
           || manager.dialogController.currDialog == DialogController.DialogType.Revive) return;

        // Movement stops before the pause dialog opens. Continue resumes it, Menu leaves for Main,
        // and any other result leaves the controller stopped.
        activeController.SetMove(false);

        manager.dialogController.ShowPause(new DialogController.DialogAction(
            delegate (BaseDialog.ResultState result)
            {
                if (result == BaseDialog.ResultState.Continue)
                {
                    activeController.SetMove(true);
                }
                else if (result == BaseDialog.ResultState.Menu)
                {
                    manager.changeScreen(ScreenManager.ScreenType.Main);
                }
            }
        ), BaseDialog.ResultState.Continue);
    }

    public void OnInput()
    {
        if (INPUT_LOCK)
            return;
        activeController.OnClick();
    }

    private void StartGame()
    {
        activeController.SetMove(true);
    }
    
    //-----------------------------------------------------------------------------
    // UI
    private void SetUIEndless()
    {
        manager.analytics.sessionEndlessStarts++;

        DataController.AnalyticsData.IncreaseEndlessCount();
        textLevel.gameObject.SetActive(false);
        textScore.gameObject.SetActive(true);
        textHighscore.gameObject.SetActive(true);

        textHighscore.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Game.TopScore") + ": " +
            DataController.PlayerData.GetTopScore();
    }

    private void SetUIArcade()
    {
        manager.analytics.sessionArcadeStarts++;
        // The play counter counts only replays of the player's current frontier level, not of
        // earlier levels.
        if (level == DataController.PlayerData.GetCurrentLevel())
            DataController.AnalyticsData.IncreaseCurrentLevelPlayCount();

        textLevel.gameObject.SetActive(true);
        textLevel.text = LevelHelper.GetLevelEpisode(level) + "-" + LevelHelper.GetNumberInEpisode(level);
        textScore.gameObject.SetActive(false);
        textHighscore.gameObject.SetActive(false);
    }

    private void SetUIBonus()
    {
        manager.analytics.sessionBonusStarts++;
        // Counts plays only when this level is the current level of bonus track 0.
        if (DataController.PlayerData.GetBonusLevel(0) == level)
            DataController.AnalyticsData.IncreaseCurrentBonusPlayCount();

        textLevel.gameObject.SetActive(true);
        // The bonus label comes from the level's own localization key, uppercased.
        textLevel.text = SmartLocalization.LanguageManager.Instance.GetTextValue(levelData.lvlNameKey).ToUpper();
        textScore.gameObject.SetActive(false);
        textHighscore.gameObject.SetActive(false);
    }

    public void SetScoreText(int val)
    {
        textScore.text = val.ToString();
    }
    //------------------------------------------------------------------------------

    public void SetWin()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundWin);
        SoundManager.Instance.FadeMusic(0.1f, 0.2f, 1.8f);

        if (!isBonus)
            ArcadeWin();
        else
            BonusWin();
    }
    private void ArcadeWin()
    {
        manager.extras.AddBool(Keys.KEY_ARCADE_MODE, true);
        manager.extras.AddBool(Keys.KEY_WIN, true);
        manager.extras.AddBool(Keys.KEY_FIRST_WIN, false);

        // LevelHelper.LAST_LEVEL (360) is the last campaign level: levels up to 359 have a next
        // one. Winning 360 sets KEY_LASTLEVEL and does not advance progress.
        if (level + 1 <= LevelHelper.LAST_LEVEL)
        {
            manager.extras.AddBool(Keys.KEY_LASTLEVEL, false);
            // Only winning the player's current level tracks completion, calls IncreaseLevel and
            // marks a first win. For example, with current level 12, winning 12 advances to 13,
            // while replaying level 5 just goes to results with KEY_FIRST_WIN false.
            if (level == DataController.PlayerData.GetCurrentLevel())
            {
                manager.analytics.TrackArcadeLevelCompleted(level, DataController.AnalyticsData.CurrentLevelPlayCount);
                DataController.AnalyticsData.ResetCurrentLevelPlayCount();
                DataController.PlayerData.IncreaseLevel();
                manager.extras.AddBool(Keys.KEY_FIRST_WIN, true);
            }
            StartCoroutine(GoToResult());
        }
        else
        {
            manager.extras.AddBool(Keys.KEY_LASTLEVEL, true);
            // At the final level, completion is tracked and the counter reset, but progress is not
            // increased.
            if (level == DataController.PlayerData.GetCurrentLevel())
            {
                manager.analytics.TrackArcadeLevelCompleted(level, DataController.AnalyticsData.CurrentLevelPlayCount);
                DataController.AnalyticsData.ResetCurrentLevelPlayCount();
            }
            StartCoroutine(GoToResult());
        }
    }

    private void BonusWin()
    {
        manager.extras.AddBool(Keys.KEY_ARCADE_MODE, true);
        manager.extras.AddBool(Keys.KEY_WIN, true);
        manager.extras.AddBool(Keys.KEY_FIRST_WIN, false);

        if (DataController.PlayerData.GetBonusLevel(0) == level)
        {
            manager.analytics.TrackBonusLevelCompleted(1, level, DataController.AnalyticsData.CurrentBonusPlayCount);
            DataController.AnalyticsData.ResetCurrentBonusPlayCount();
            // A true return means the bonus track advanced; false is treated as the track's last
            // level.
            if (DataController.PlayerData.IncreaseBonusLevel(0))
            {
                manager.extras.AddBool(Keys.KEY_FIRST_WIN, true);
                manager.extras.AddBool(Keys.KEY_LASTLEVEL, false);
            }
            else
            {
                manager.extras.AddBool(Keys.KEY_LASTLEVEL, true);
            }
        }
        else
        {
            // Replaying an earlier bonus level changes no progress.
            manager.extras.AddBool(Keys.KEY_LASTLEVEL, false);
        }

        StartCoroutine(GoToResult());
    }

    public void SetLose()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundLose);
        SoundManager.Instance.FadeMusic(0.1f, 0.2f, 1f);

        manager.extras.AddBool(Keys.KEY_ARCADE_MODE, true);
        manager.extras.AddBool(Keys.KEY_WIN, false);
        manager.extras.AddBool(Keys.KEY_LASTLEVEL, false);

        Debug.Log("Current throw: " + gameArcade.throwController.currentThrow);
        Debug.Log("(gameArcade.GetDotCount/2) " + (gameArcade.GetDotCount / 2) + " Dot Count: " + gameArcade.GetDotCount);
        // Goes to results when more than 2 revives are used, when the player's saved progress
        // level (not the level being played) is 6 or less, or when the throw count is at most half
        // the dots. For example, with 10 dots, integer division gives 5, so throw 5 ends the round
        // and throw 6 offers a revive.
        if (reviveCount > 2 || DataController.PlayerData.GetCurrentLevel() <= 6 || gameArcade.throwController.currentThrow <= gameArcade.GetDotCount/2)
        {
            StartCoroutine(GoToResult());
        }
        else
        {
            Revive();
        }
    }

    public void SetEndlessOver(int score, float timeplayed)
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundLose);
        SoundManager.Instance.FadeMusic(0.1f, 0.2f, 1f);
        
        manager.analytics.TrackEndlessFinish(DataController.PlayerData.EndlessNumOfPlays, score);
        manager.analytics.TrackEndlessTime(DataController.PlayerData.EndlessNumOfPlays, timeplayed);

        GameServicesController.Instance.ReportScore(score, null);

        manager.extras.AddBool(Keys.KEY_ARCADE_MODE, false);
        manager.extras.AddInt(Keys.KEY_ENDLESS_SCORE, score);

        // Endless offers a revive only after more than 20 throws, under the same revive-count and
        // progress limits.
        if (reviveCount > 2 || DataController.PlayerData.GetCurrentLevel() <= 6 || gameEndless.throwController.currentThrow <= 20)
        {
            StartCoroutine(GoToResult());
        }
        else
        {
            Revive();
        }
    }

    IEnumerator GoToResult()
    {
        AdsController.Instance.HideBanner();
        // With an interstitial, the screen waits 1 s before changing so the ad can appear;
        // otherwise it waits 0.1 s. INPUT_LOCK clears only after the screen change.
        if (AdsController.Instance.IsInterstitialAvailable())
        {
            AdsController.Instance.ShowInterstitial();
            yield return new WaitForSeconds(1f);
            manager.changeScreen(ScreenManager.ScreenType.Result);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            manager.changeScreen(ScreenManager.ScreenType.Result);
        }
        INPUT_LOCK = false;
    }

    public void HideCoins()
    {
        coinsText.transform.parent.gameObject.SetActive(false);
    }

    public void ShowCoins()
    {
        // Appending string.Empty turns the coin count into label text.
        coinsText.text = DataController.shopData.coins + string.Empty;
        coinsText.transform.parent.gameObject.SetActive(true);
    }

    void Revive()
    {
        REVIVE = true;
        INPUT_LOCK = true;
        ShowCoins();
        this.reviveCount++;

        // The revive number picks its cost from GameConfig.reviveCost, starting at index 0. Lose
        // paths stop offering revives above 2, so indices 0 to 2 are used. If reviveCost[1] were
        // 50 and the player had 30 coins, reviveValue would become -1.
        int cost = GameConfig.reviveCost[reviveCount - 1];
        reviveValue = (cost <= DataController.shopData.coins) ? cost : -1;

        GetDialogController().ShowRevive(new DialogController.DialogAction(
            delegate (BaseDialog.ResultState result)
            {
                if (result == BaseDialog.ResultState.Negative)
                {
                    HideCoins();
                    StartCoroutine(GoToResult());
                }
                else if (result == BaseDialog.ResultState.Revive)
                {
                    StartCoroutine(ReviveDelay(reviveValue));
                    // The analytics label follows the controller type, and the bonus flag
                    // overrides it.
                    string gameType = activeController.GetType() == typeof(ArcadeController) ? "Arcade" : "Endless"; 
                    if (isBonus) gameType = "Bonus";
                    manager.analytics.TrackRevive(reviveCount, gameType, manager.extras.GetInt(Keys.KEY_PLAYING_LEVEL));
                }
                else if (result == BaseDialog.ResultState.Revive_Ad)
                {
                    // Setting the count to 3 blocks any further revive. The outcome then comes
                    // back through OnRewardedVideoFinished or OnRewardedVideoUnFinished.
                    this.reviveCount = 3;

                    manager.analytics.TrackVideoRevive(activeController.GetType() == typeof(ArcadeController)? "Arcade/Bonus" : "Endless");
                    AdsController.Instance.ShowRewardedVideo();
                }
                REVIVE = false;
            }), BaseDialog.ResultState.Negative, reviveValue);
    }

    IEnumerator ReviveDelay(int reviveValue)
    {
        yield return new WaitForSeconds(0.1f);

        float timeToDisappear = 0.6f;

        //Paga a quantia do respectivo revivecount

        if (reviveValue != -1)
        {
            // The exact target is kept so the final assignment can correct the rounding of the
            // per-frame steps.
            int minCoins = DataController.shopData.coins - reviveValue;

            // Spreads the deduction over about 0.6 s of frames. At deltaTime 1/60 this gives 36
            // frames, and a cost of 100 removes 100/36 = 2 per frame (72 in total) before minCoins
            // sets the exact balance. If deltaTime exceeds 0.6, frames is 0 and the loop is
            // skipped.
            int frames = (int)(timeToDisappear / Time.deltaTime);
            for (int i = 0; i < frames; i++)
            {
                DataController.shopData.coins -= reviveValue / frames;
                ShowCoins();
                yield return new WaitForEndOfFrame();
            }

            DataController.shopData.coins = minCoins;
            ShowCoins();
        }

        //---------------------------------

        yield return new WaitForSeconds(0.03f);
        HideCoins();

        //----------------
        yield return new WaitForSeconds(0.17f);

        // Arcade and endless controllers each restore the dot their own way.
        if (activeController.GetType() == typeof(ArcadeController))
        {
            activeController.ReturnDotArcade();
        }
        else
        {
            activeController.ReturnDotEndless();
        }
        coinsText.transform.localScale = Vector3.one;

    }

    /// <summary>
    /// Follows the same sequence as ReviveDelay, but with no coin payment, since a rewarded video
    /// paid for the revive.
    /// </summary>
    IEnumerator ReviveVideoDelay()
    {
        yield return new WaitForSeconds(0.1f);

        HideCoins();

        //----------------
        yield return new WaitForSeconds(0.17f);

        if (activeController.GetType() == typeof(ArcadeController))
        {
            activeController.ReturnDotArcade();
        }
        else
        {
            activeController.ReturnDotEndless();
        }
        coinsText.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// A completed rewarded video revives the player; an unfinished one goes to results.
    /// </summary>
    public override void OnRewardedVideoFinished()
    {
        StartCoroutine(ReviveVideoDelay());
    }

    public override void OnRewardedVideoUnFinished()
    {
        StartCoroutine(GoToResult());
    }

    public override void ReloadCoinsAndLivesIndicator()
    {
    }

    public override void OnPaymentsInitialized()
    {
    }
}
