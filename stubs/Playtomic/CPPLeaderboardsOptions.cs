// Stand-in for the game's Playtomic leaderboard client options, CPPLeaderboardsOptions (no server here): which table
// and which part of it to list.
public class CPPLeaderboardsOptions
{
    public int page = 1;
    public int perpage = 20;
    // "alltime" or "weekly".
    public string recordType = "alltime";
    public int countBefore;
    public int countAfter;
    public string loggeduserid = string.Empty;
}
