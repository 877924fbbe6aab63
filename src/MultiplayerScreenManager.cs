/*
 * Switches the multiplayer scene's screens as the match state changes: searching while
 * matchmaking, a countdown before each round, gameplay during play and the result at the end.
 * Awake subscribes to CPNGameManager.OnRpcStateChanged, and Start begins matchmaking. The first
 * matchmaking callback starts the match. The second stops the circle and gives the local player 3
 * minus the opponent's stars, then shows the round screen followed by the result. Escape leaves
 * only while idle, and pausing mid-match records the same score split before returning to the main
 * scene.
 */
using UnityEngine;

public class MultiplayerScreenManager : MonoBehaviour
{
    [SerializeField]
    private ScrSearching searchingScreen;

    [SerializeField]
    private GameObject goGameplay;

    [SerializeField]
    private ScrMultiplayerResult goResult;

    [SerializeField]
    private ScrMultiplayerRound goRound;

    [SerializeField]
    private ScrCountdown goCountdown;

    [SerializeField]
    private CPNGameManager stateManager;

    private void Awake()
    {
        stateManager.OnRpcStateChanged += delegate(CPNGameManager sender)
        {
            switch (sender.CurrentState)
            {
                case CPNGameManager.State.PrepareForRound:
                    SetPrepareForRound(sender.CurrentRound);
                    break;
                case CPNGameManager.State.Play:
                    SetPlay();
                    break;
                // Shows the final result, then disconnects without a completion callback.
                case CPNGameManager.State.Finish:
                    SetFinalResult(sender.LocalPlayer.Name, sender.LocalPlayer.stateBar.Stars, sender.OpponentPlayer.Name,
                        sender.OpponentPlayer.stateBar.Stars, sender.dElo);
                    CPNetworkManager.Instance.Disconnect(null);
                    break;
            }
        };
    }

    private void Start()
    {
        if (AdsController.Instance != null)
        {
            AdsController.Instance.HideBanner();
        }

        ScenesManager.Instance.analytics.TrackScreen("Gameplay - Multiplayer");

        SetSearching();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackButtonPressed();
        }
    }

    private void BackButtonPressed()
    {
        // Escape is ignored in every state except Idle.
        if (stateManager.CurrentState == CPNGameManager.State.Idle)
        {
            CPNetworkManager.Instance.Disconnect(delegate(CPNetworkManager sender)
            {
                ScenesManager.Instance.SetExtraData(2);
                ScenesManager.Instance.ChangeScene(ScenesManager.SceneName.Main);
            });
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Acts only when the app is pausing, the match is not in Finish and matchInProgress is
        // set.
        if (pauseStatus && stateManager.CurrentState != CPNGameManager.State.Finish && stateManager.matchInProgress)
        {
            stateManager.UpdateScores(3 - stateManager.OpponentPlayer.stateBar.Stars, stateManager.OpponentPlayer.stateBar.Stars);
            CPNetworkManager.Instance.Disconnect(delegate(CPNetworkManager sender)
            {
                ScenesManager.Instance.SetExtraData(2);
                ScenesManager.Instance.ChangeScene(ScenesManager.SceneName.Main);
            });
        }
    }

    private void SetSearching()
    {
        // Shows the saved name and avatar, using an empty name and avatar 0 when none are stored,
        // and hides every other screen.
        searchingScreen.Show(ZPlayerPrefs.GetString(Keys.KEY_PLAYER_NAME, string.Empty), PlayerInfoDialog.GetAvatarSpriteName(ZPlayerPrefs.GetInt(Keys.KEY_PLAYER_AVATAR, 0, true)));

        goGameplay.SetActive(false);
        goResult.gameObject.SetActive(false);
        goRound.gameObject.SetActive(false);
        goCountdown.gameObject.SetActive(false);

        CPNetworkManager.Instance.StartMatchmaking(delegate (CPNetworkManager sender)
        {
            stateManager.InitMatch();
            },
             delegate(CPNetworkManager sender)
            {
                stateManager.circle.isRotating = false;
                ScenesManager.Instance.analytics.TrackMultiplayerLevelCompleted(false, false);
                stateManager.UpdateScores(3 - stateManager.OpponentPlayer.stateBar.Stars, stateManager.OpponentPlayer.stateBar.Stars);
                SetSurrender(stateManager.LocalPlayer.Name, 3 - stateManager.OpponentPlayer.stateBar.Stars, stateManager.OpponentPlayer.Name, stateManager.OpponentPlayer.stateBar.Stars, stateManager.dElo);
            });
    }

    private void SetPrepareForRound(int round)
    {
        searchingScreen.Hide();

        goGameplay.SetActive(false);
        goResult.gameObject.SetActive(false);
        goRound.gameObject.SetActive(false);
        // A 3 s countdown labeled with the round number starts the round when it ends.
        goCountdown.Show(3f, round, delegate
        {
            stateManager.StartRound();
        });
    }

    private void SetPlay()
    {
        goGameplay.SetActive(true);
        goResult.gameObject.SetActive(false);
        goRound.gameObject.SetActive(false);
        goCountdown.gameObject.SetActive(false);
    }

    /// <summary>
    /// Keeps the gameplay view active behind the result panel, plays the win sound, dips the music
    /// and shows an interstitial ad if one is ready.
    /// </summary>
    public void SetFinalResult(string localPlayerName, int localPlayerScore, string opponentName, int opponentScore, int dElo)
    {
        ScenesManager.Instance.analytics.TrackScreen("Result - Multiplayer");

        SoundManager.Instance.PlaySound(SoundManager.Instance.soundWin);
        SoundManager.Instance.FadeMusic(0.1f, 0.2f, 1.8f);

        if (AdsController.Instance != null && AdsController.Instance.IsInterstitialAvailable())
        {
            AdsController.Instance.ShowInterstitial();
        }

        goGameplay.SetActive(true);
        goRound.gameObject.SetActive(false);
        goCountdown.gameObject.SetActive(false);
        goResult.gameObject.SetActive(true);
        goResult.Show(localPlayerName, localPlayerScore, opponentName, opponentScore, dElo);
    }

    public void SetSurrender(string localPlayerName, int localPlayerScore, string opponentName, int opponentScore, int dElo)
    {
        goGameplay.SetActive(false);
        goResult.gameObject.SetActive(false);
        goCountdown.gameObject.SetActive(false);
        goRound.gameObject.SetActive(true);
        // The handler is attached before Show, so the final result appears once the round screen
        // hides.
        goRound.OnHide += delegate
        {
            SetFinalResult(localPlayerName, localPlayerScore, opponentName, opponentScore, dElo);
        };
        goRound.Show();
    }
}
