// Stand-in for the Google Play games plug-in: connects on a later frame, keeps each board's best score, prints its screens.
using System;
using System.Collections.Generic;
using System.Linq;

public class Singletone<T> where T : class, new()
{
    static T _instance;

    public static T instance { get { return _instance ?? (_instance = new T()); } }

    public static bool IsDestroyed { get { return false; } }
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }
public enum GPBoardTimeSpan { ALL_TIME }
public enum GPCollectionType { GLOBAL }

public class GooglePlayConnection : EventDispatcher
{
    public const string PLAYER_CONNECTED = "player_connected";
    public const string PLAYER_DISCONNECTED = "player_disconnected";

    public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

    public void connect()
    {
        // Connecting always succeeds here with no sign-in, unlike the plug-in, where the player
        // may cancel or the connection may fail.
        if (state != GPConnectionState.STATE_DISCONNECTED) return;
        state = GPConnectionState.STATE_CONNECTING;
        UnityEngine.Engine.Later(() =>
        {
            state = GPConnectionState.STATE_CONNECTED;
            Console.WriteLine("Google Play games: connected as " + GooglePlayManager.instance.player.name);
        });
        DispatchLater(PLAYER_CONNECTED, null);
    }
}

public class GooglePlayerTemplate
{
    public string name = "Player";
}

public class GPAchievement
{
    public string id, name, description;
    public int type, state, currentSteps, totalSteps;
}

public class GPScore
{
    public long score;
}

public class GPLeaderBoard
{
    internal long best;

    /// <summary>
    /// Ignores both arguments and returns the best score submitted in this run, whereas the plug-in
    /// keeps a score for each time span and collection.
    /// </summary>
    public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection) { return new GPScore { score = best }; }
}

public class GooglePlayResult
{
    public bool isSuccess;
    public string message, achievementId;
}

public class GooglePlayManager : EventDispatcher
{
    public const string ACHIEVEMENT_UPDATED = "achievement_updated";
    public const string SCORE_SUBMITED = "score_submited";
    public const string ACHIEVEMENTS_LOADED = "achievements_loaded";
    public const string LEADERBOARDS_LOADED = "leaderboards_loaded";

    readonly Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();

    public static GooglePlayManager instance { get { return Singletone<GooglePlayManager>.instance; } }

    public GooglePlayerTemplate player = new GooglePlayerTemplate();
    public Dictionary<string, GPAchievement> achievements = new Dictionary<string, GPAchievement>();

    public GPAchievement GetAchievementd(string id) { return achievements[id]; }

    public GPLeaderBoard GetLeaderBoard(string id) { return boards.TryGetValue(id, out GPLeaderBoard b) ? b : null; }

    public void submitScore(string leaderboardName, int score)
    {
        if (!boards.ContainsKey(leaderboardName)) boards[leaderboardName] = new GPLeaderBoard();
        GPLeaderBoard board = boards[leaderboardName];
        board.best = Math.Max(board.best, score);
        DispatchLater(SCORE_SUBMITED, new GooglePlayResult { isSuccess = true, message = leaderboardName + " " + score });
    }

    public void showLeaderBoardsUI()
    {
        Console.WriteLine("Google Play games: leaderboards: " + (boards.Count == 0 ? "none" : string.Join(", ", boards.Select(b => b.Key + " " + b.Value.best))));
    }
}

public static class AndroidNative
{
    public static void showMessage(string title, string message) { Console.WriteLine("Google Play games: " + title + ": " + message); }
}
