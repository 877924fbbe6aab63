// Stand-in for the game's Playtomic leaderboard client, PLeaderboards (no server here): the all-time and weekly
// tables live in a file under Application.persistentDataPath, ranked by points (highest first, one row per
// playerid; a save replaces that player's points). The weekly table empties at Monday 00:00 UTC. Callbacks run
// before the call returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class PLeaderboards
{
    const string AllTime = "alltime";
    const string Weekly = "weekly";

    internal PLeaderboards()
    {
    }

    public void saveAllTimeScore(PlayerScore score, Action<PResponse> callback) => Save(AllTime, score, callback);

    public void saveWeeklyScore(PlayerScore score, Action<PResponse> callback) => Save(Weekly, score, callback);

    // Callback: the page of rows, the table's row count, milliseconds until the weekly reset, the outcome.
    public void List(CPPLeaderboardsOptions options, Action<List<PlayerScore>, int, long, PResponse> callback)
    {
        List<PlayerScore> table = Table(Load(), options.recordType);
        if (table == null)
        {
            callback(new List<PlayerScore>(), 0, MillisUntilReset(), UnknownTable(options.recordType));
            return;
        }
        int perpage = options.perpage > 0 ? options.perpage : 20;
        int page = options.page > 0 ? options.page : 1;
        List<PlayerScore> rows = Ranked(table).Skip((page - 1) * perpage).Take(perpage).ToList();
        callback(rows, table.Count, MillisUntilReset(), Ok());
    }

    // Callback: the rows around the logged user (countBefore above, countAfter below), the table's row count, how
    // many rows are listed before and after the user, milliseconds until the weekly reset, the outcome.
    // A user with no row gets a failed response.
    public void ListWithUser(CPPLeaderboardsOptions options, Action<List<PlayerScore>, int, int, int, long, PResponse> callback)
    {
        List<PlayerScore> table = Table(Load(), options.recordType);
        if (table == null)
        {
            callback(new List<PlayerScore>(), 0, 0, 0, MillisUntilReset(), UnknownTable(options.recordType));
            return;
        }
        List<PlayerScore> ranked = Ranked(table);
        int index = ranked.FindIndex(s => s.playerid == options.loggeduserid);
        if (index < 0)
        {
            callback(new List<PlayerScore>(), table.Count, 0, 0, MillisUntilReset(), new PResponse(false, 2, "Player " + options.loggeduserid + " has no " + options.recordType + " score"));
            return;
        }
        int first = Math.Max(0, index - Math.Max(0, options.countBefore));
        int last = Math.Min(ranked.Count - 1, index + Math.Max(0, options.countAfter));
        List<PlayerScore> rows = ranked.GetRange(first, last - first + 1);
        callback(rows, table.Count, index - first, last - index, MillisUntilReset(), Ok());
    }

    void Save(string recordType, PlayerScore score, Action<PResponse> callback)
    {
        Tables tables = Load();
        List<PlayerScore> table = Table(tables, recordType);
        table.RemoveAll(s => s.playerid == score.playerid);
        table.Add(new PlayerScore { playerid = score.playerid, playername = score.playername, points = score.points });
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(tables));
        Debug.Log("[playtomic] " + recordType + " score " + score.points + " saved for " + score.playername);
        callback?.Invoke(Ok());
    }

    static string FilePath => Path.Combine(Application.persistentDataPath, "leaderboards.json");

    static Tables Load()
    {
        Tables tables = File.Exists(FilePath) ? JsonSerializer.Deserialize<Tables>(File.ReadAllText(FilePath)) : new Tables();
        DateTime weekStart = WeekStart();
        if (tables.weekStart != weekStart)
        {
            tables.weekStart = weekStart;
            tables.weekly.Clear();
        }
        return tables;
    }

    static List<PlayerScore> Table(Tables tables, string recordType)
    {
        if (recordType == AllTime)
        {
            return tables.alltime;
        }
        return recordType == Weekly ? tables.weekly : null;
    }

    // Highest points first; equal points keep the order they were saved in.
    static List<PlayerScore> Ranked(List<PlayerScore> table)
    {
        List<PlayerScore> ranked = table.OrderByDescending(s => s.points).ToList();
        for (int i = 0; i < ranked.Count; i++)
        {
            ranked[i].rank = i + 1;
        }
        return ranked;
    }

    // The last Monday 00:00 UTC.
    static DateTime WeekStart()
    {
        DateTime today = DateTime.UtcNow.Date;
        return today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
    }

    static long MillisUntilReset() => (long)(WeekStart().AddDays(7) - DateTime.UtcNow).TotalMilliseconds;

    static PResponse Ok() => new PResponse(true, 0, string.Empty);

    static PResponse UnknownTable(string recordType) => new PResponse(false, 1, "Unknown recordType " + recordType);

    class Tables
    {
        public DateTime weekStart { get; set; }
        public List<PlayerScore> alltime { get; set; } = new List<PlayerScore>();
        public List<PlayerScore> weekly { get; set; } = new List<PlayerScore>();
    }
}
