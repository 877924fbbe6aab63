// Stand-in for the Playtomic leaderboard client's PlayerScore (no server here): one leaderboard row.
public class PlayerScore
{
    public long rank { get; set; }
    public string playername { get; set; }
    public long points { get; set; }
    public string playerid { get; set; }
}
