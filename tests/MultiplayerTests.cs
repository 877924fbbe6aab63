/*
 * Plays network-scene matches against the bot and checks rounds, stars, Elo, the result screen and
 * leaving the scene. StartMatch restarts a new save, writes a player name, an Elo of 500 and a
 * tutorial flag to ZPlayerPrefs, and switches straight to the NetworkGame scene. It returns the
 * scene's CPNGameManager, whose state, players and round count the tests then watch while typed
 * waits, clicks, pause and back commands run. The tutorial flag decides whether the bot comes at
 * once (0) or only after the search runs out (1).
 */
using UnityEngine;
using Xunit;

public class MultiplayerTests
{
    /// <summary>A second start (the first opens level 1) with a saved player of Elo 500, then the match scene as MultiplayerWindow opens it.</summary>
    static CPNGameManager StartMatch(int tutorialSeen)
    {
        // The inner call creates and starts a fresh save and returns its path; the outer call
        // restarts on that path, giving a second start.
        Play.Start(Play.Start());
        ZPlayerPrefs.SetString(Keys.KEY_PLAYER_NAME, "Tester");
        ZPlayerPrefs.SetInt(Keys.KEY_PLAYER_ELO, 500);
        ZPlayerPrefs.SetInt(Keys.KEY_PLAYER_TUTORIAL, tutorialSeen);
        // The scene is changed directly rather than through the menu's multiplayer button.
        ScenesManager.Instance.ChangeScene(ScenesManager.SceneName.NetworkGame);
        Play.Run("wait 1");
        return Play.Find<CPNGameManager>();
    }

    /// <summary>
    /// A shooting player wins and goes from 500 to 533, which is +33; a passive one loses and drops
    /// to 470, which is -30.
    /// </summary>
    [Theory]
    [InlineData(true, "You win", 533)]
    [InlineData(false, "You lose", 470)]
    public void MatchAgainstBotPlaysThreeRoundsToResultAndChangesElo(bool playerShoots, string result, int elo)
    {
        CPNGameManager game = StartMatch(1);
        Play.Run("wait 10");
        // No opponent is listed, so the bot takes over after 15 seconds of searching.
        Assert.Equal(CPNGameManager.State.Idle, game.CurrentState);
        // Fifteen seconds have now passed, so the bot has taken the opponent's place.
        Play.Run("wait 5");
        Assert.True(game.OpponentPlayer.isBot);

        // Up to 400 half-second steps, 200 simulated seconds, and the loop ends as soon as the
        // match reaches Finish.
        for (int i = 0; i < 400 && game.CurrentState != CPNGameManager.State.Finish; i++)
        {
            if (playerShoots)
                EngineLoop.Click(Vector3.zero);
            Play.Run("wait 0.5");
        }
        Assert.Equal(CPNGameManager.State.Finish, game.CurrentState);
        Assert.Equal(3, game.CurrentRound);
        Assert.Equal(playerShoots ? 3 : 0, game.LocalPlayer.stateBar.Stars);
        Assert.Equal(elo, ZPlayerPrefs.GetInt(Keys.KEY_PLAYER_ELO, 0, true));
        Assert.Empty(EngineLoop.Exceptions);

        // Waits four more seconds for the result screen to show.
        Play.Run("wait 4");
        Assert.Equal(result, Play.Text("textMidResult"));
        // The trophy text is the Elo difference, "33" or "-30".
        Assert.Equal((elo - 500).ToString(), Play.Text("textTrophies"));
        Play.Run("send ScrMultiplayerResult OnOkPressed", "wait 2");
        Assert.Equal(ScenesManager.SceneName.Main, ScenesManager.Instance.activeScene);
        Assert.Equal(ScreenManager.ScreenType.Main, ScreenManager.Instance.activeScreen);
    }

    [Fact]
    public void GoingToTheBackgroundMidMatchGivesTheLocalSideTheStarsTheOpponentLacks()
    {
        CPNGameManager game = StartMatch(1);
        // Sixteen seconds is past the 15-second search, so a bot match is running and the opponent
        // has no stars yet.
        Play.Run("wait 16");
        Assert.Equal(0, game.OpponentPlayer.stateBar.Stars);
        // The pause command sends the game to the background in the middle of the match.
        Play.Run("pause", "wait 1");
        // 3 stars to 0: a win against an equal Elo, 30 and the 3 stars.
        Assert.Equal(533, ZPlayerPrefs.GetInt(Keys.KEY_PLAYER_ELO, 0, true));
        Assert.Equal(ScenesManager.SceneName.Main, ScenesManager.Instance.activeScene);
    }

    [Fact]
    public void BackWhileSearchingReturnsToMenuAndNoBotComes()
    {
        StartMatch(1);
        // The searching screen shows the saved player name.
        Assert.Equal("Tester", Play.Text("textName"));
        Play.Run("back", "wait 1");
        Assert.Equal(ScenesManager.SceneName.Main, ScenesManager.Instance.activeScene);
        Assert.Equal(ScreenManager.ScreenType.Main, ScreenManager.Instance.activeScreen);
        // Twenty seconds is longer than the 15-second search, so a bot would have arrived if the
        // search were still running.
        Play.Run("wait 20");
        Assert.Null(Play.Find<CPNPlayerController>());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void FirstMatchMeetsTheBotAtOnceAndWaitsForTheTutorial()
    {
        // With tutorial flag 0, the opponent is already the bot when the scene opens.
        CPNGameManager game = StartMatch(0);
        Assert.True(game.OpponentPlayer.isBot);
        Play.Run("wait 3");
        Assert.Equal(CPNGameManager.State.Play, game.CurrentState);
        Assert.Equal("HOW TO PLAY", Play.Text("textTitle"));
        // The tutorial holds the match: the local player cannot shoot and the circle does not
        // turn.
        Assert.False(game.LocalPlayer.canShoot);
        Assert.False(game.circle.isRotating);

        // Once the match runs, the back key no longer leaves it.
        Play.Run("back", "wait 1");
        Assert.Equal(ScenesManager.SceneName.NetworkGame, ScenesManager.Instance.activeScene);

        Play.Run("send TutorialDialog OnButtonPressed", "wait 1");
        // Closing the tutorial saves the flag as 1 and releases both shooting and the circle.
        Assert.Equal(1, ZPlayerPrefs.GetInt(Keys.KEY_PLAYER_TUTORIAL, 0, true));
        Assert.True(game.LocalPlayer.canShoot);
        Assert.True(game.circle.isRotating);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
