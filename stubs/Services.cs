// Stand-ins for the sign-in, leaderboard and ad services, which are not rebuilt: Play Games
// (sign-in succeeds; the best score a board is kept; the board is printed), Unity Ads (ready
// after Initialize; Show answers Finished) and the AdMob plug-in (the banner is printed).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        /// <summary>The best score reported to each board.</summary>
        public readonly Dictionary<string, long> boards = new Dictionary<string, long>();
        public bool authenticated { get; private set; }
        public ILocalUser localUser => this;

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        /// <summary>Forgets the signed-in user and the boards, for a fresh start.</summary>
        public void SignOut() { authenticated = false; boards.Clear(); }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated && (!boards.TryGetValue(board, out long best) || score > best)) boards[board] = score;
            callback(authenticated);
        }

        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine("[Leaderboard " + board + "] " + (boards.TryGetValue(board, out long best) ? "best " + best : "no score"));
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static string gameId { get; private set; }
        public static readonly List<string> shown = new List<string>();

        public static void Initialize(string appId, bool testMode = false) => gameId = appId;

        public static bool isReady(string zoneId = null) => gameId != null;

        public static void Show(string zoneId, ShowOptions options)
        {
            shown.Add(zoneId);
            Console.WriteLine("[Ad] " + zoneId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }

        /// <summary>Back to not initialized, for a fresh start.</summary>
        public static void Reset() { gameId = null; shown.Clear(); }
    }
}

namespace Prime31
{
    public enum AdMobBanner { Phone_320x50, Tablet_300x250, Tablet_468x60, Tablet_728x90, SmartBanner }
    public enum AdMobLocation { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

    public static class AdMob
    {
        public static readonly List<string> banners = new List<string>();

        public static void createBanner(string iosAdUnitId, string androidAdUnitId, AdMobBanner type, AdMobLocation placement)
        {
            string banner = type + " banner at " + placement + " (" + iosAdUnitId + ", " + androidAdUnitId + ")";
            banners.Add(banner);
            Console.WriteLine("[AdMob] " + banner);
        }
    }
}
