// Stand-in for the Playtomic leaderboard client's Playtomic entry point (no server here): the address given to
// Initialize is never contacted; Leaderboards works on a local file.
using UnityEngine;

public static class Playtomic
{
    static readonly PLeaderboards leaderboards = new PLeaderboards();

    public static PLeaderboards Leaderboards => leaderboards;

    public static void Initialize(string gameId, string publicKey, string apiUrl)
    {
        Debug.Log("[playtomic] leaderboards kept locally; " + apiUrl + " is not contacted");
    }
}
