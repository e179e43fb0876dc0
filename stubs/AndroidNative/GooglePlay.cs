// Stand-in for the Android Native plug-in's Google Play sign-in and leaderboards: sign-in succeeds
// at once, a submit keeps the best score per board, and showing a board prints it.
using System;
using System.Collections.Generic;

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_CONNECTED, STATE_DISCONNECTED }

/// <summary>One shared instance of T, made on first use.</summary>
public class SA_Singleton<T> where T : new()
{
    static T instance;
    public static T Instance => instance == null ? (instance = new T()) : instance;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static GPConnectionState State { get; private set; } = GPConnectionState.STATE_DISCONNECTED;

    public void Connect()
    {
        State = GPConnectionState.STATE_CONNECTED;
        Console.WriteLine("[leaderboard] signed in");
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    readonly Dictionary<string, long> best = new Dictionary<string, long>();

    public void SubmitScoreById(string leaderboardId, long score)
    {
        if (!best.TryGetValue(leaderboardId, out long old) || score > old) best[leaderboardId] = score;
    }

    public void SubmitScore(string leaderboardName, long score) => SubmitScoreById(leaderboardName, score);

    public void ShowLeaderBoardById(string leaderboardId)
    {
        best.TryGetValue(leaderboardId, out long score);
        Console.WriteLine("[leaderboard] " + leaderboardId + ": " + score);
    }
}
