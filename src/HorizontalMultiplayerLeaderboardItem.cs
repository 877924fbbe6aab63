/*
 * Fills a non-scrolling panel with two leaderboard lists from asynchronous Playtomic requests
 * started in Init: the top three ranks, and a window of rows around the logged-in Google Play
 * user. Init first hides every row slot. Each success callback then activates and fills one slot
 * per returned score, marking the row whose player id equals the current user's id. The top-three
 * callback also stores the milliseconds left until the weekly reset. Update counts that value down
 * every frame and, for a weekly board, writes it to the timer text. HideAnim hides all slots
 * again.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;
using TMPro;

public class HorizontalMultiplayerLeaderboardItem : HorizontalScrollItem
{
    [SerializeField]
    private MultiplayerWindow window;
    [SerializeField]
    private TextMeshPro timerText;
    [SerializeField]
    private PlayerUIItem[] topPlayers;
    [SerializeField]
    private PlayerUIItem[] players;

    [SerializeField]
    private bool allTime = true;

    /// <summary>
    /// Milliseconds until the weekly reset. It stays zero until the top-three request succeeds, and
    /// Update counts it down to zero.
    /// </summary>
    private  long timeToReset = 0L;

    public override void Init(int numberData)
    {
        // This panel does not scroll, so the scroll area and both fade masks are switched off.
        scroll.enabled = false;
        maskTop.gameObject.SetActive(false);
        maskBot.gameObject.SetActive(false);

        for (int i = 0; i < topPlayers.Length; i++)
        {
            topPlayers[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < players.Length; i++)
        {
            players[i].gameObject.SetActive(false);
        }

        // Page 1 with three per page asks for ranks one to three.
        var topOpts = new CPPLeaderboardsOptions(); topOpts.page = 1; topOpts.perpage = 3; topOpts.recordType = allTime ? "alltime" : "weekly";
        Playtomic.Leaderboards.List(topOpts, delegate(List<PlayerScore> scores, int numscores, long millisToReset, PResponse response)
        {
            if (response.success)
            {
                string currentPlayerID = string.Empty;
                currentPlayerID = PlayGamesPlatform.Instance.GetUserId();

                for (int i = 0; i < scores.Count; i++)
                {
                    topPlayers[i].gameObject.SetActive(true);
                    topPlayers[i].Init(scores[i].rank, scores[i].playername, scores[i].points, scores[i].playerid == currentPlayerID);
                }

                // Set only on success; after a failed request the timer stays at 0d 0h 0m.
                timeToReset = millisToReset;
            }
            else
            {
               Debug.LogError(response.errorcode + ": " + response.errormessage);
            }
        });

        // Asks for two rows before and six after the row of the user id passed as loggeduserid.
        var opts = new CPPLeaderboardsOptions(); opts.countBefore = 2; opts.countAfter = 6; opts.loggeduserid = PlayGamesPlatform.Instance.GetUserId(); opts.recordType = allTime ? "alltime" : "weekly"; 
        Playtomic.Leaderboards.ListWithUser(opts, delegate(List<PlayerScore> scores, int numscores, int rowsBefore, int rowsAfter, long millisToReset, PResponse response)
        {
            if (response.success)
            {
                string currentPlayerID = string.Empty;
                currentPlayerID = PlayGamesPlatform.Instance.GetUserId();
                for (int i = 0; i < scores.Count; i++)
                {
                    players[i].gameObject.SetActive(true);
                    players[i].Init(scores[i].rank, scores[i].playername, scores[i].points, scores[i].playerid == currentPlayerID);
                }
            }
            else
            {
                Debug.LogError(response.errorcode + ": " + response.errormessage);
            }
        });
    }

    /// <summary>
    /// Gives whole days, remaining hours and remaining minutes, and drops the seconds. Example:
    /// 90,061,000 ms gives 90061 s, 1501 min, 25 h and 1 day, so the text is "1d 1h 1m".
    /// </summary>
    private string milsToTime(long mils)
    {
        long secs = mils / 1000;
        long mins = secs / 60;
        long hours = mins / 60;
        long days = hours / 24;

        long resHours = hours % 24;
        long resMins = mins % 60;

        return days + "d " + resHours + "h " + resMins + "m";
    }

    private void Update()
    {
        // deltaTime is in seconds, so it is scaled to milliseconds; Max keeps the count from going
        // below zero.
        timeToReset = System.Math.Max(0L, timeToReset - (long)(Time.deltaTime * 1000));
        if (!allTime)
        {
            timerText.text = milsToTime(timeToReset);
        }
    }

    public override void HideAnim()
    {
        base.HideAnim();

        //manual hide
        for (int i = 0; i < topPlayers.Length; i++)
        {
            topPlayers[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < players.Length; i++)
        {
            players[i].gameObject.SetActive(false);
        }
    }
}
