// Stand-ins for the ad service (Unity Ads) and the leaderboard and sign-in service (Unity's Social API).
// Nothing leaves this machine: the services print what a player would be shown.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Social
    {
        static readonly Dictionary<string, long> best = new Dictionary<string, long>();
        public static LocalUser localUser { get; } = new LocalUser();

        // Keeps the best score of each leaderboard, for a signed-in player.
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated && (!best.TryGetValue(board, out var b) || score > b)) best[board] = score;
            callback(localUser.authenticated);
        }

        public static void ShowLeaderboardUI() =>
            Debug.Log("leaderboard: " + string.Join(", ", best.Select(p => p.Key + " " + p.Value)));
    }

    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;
        public static bool isSupported => true;
        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady() => initialized;
        public static void Show() => Debug.Log("ad shown");
    }
}
