// Stand-in for the Play Games plug-in's PlayGamesPlatform: the social platform that forwards to its Play Games client.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform sInstance;
        private readonly IPlayGamesClient mClient;
        private readonly PlayGamesLocalUser mLocalUser;

        private PlayGamesPlatform(PlayGamesClientConfiguration config)
        {
            mClient = PlayGamesClientFactory.GetPlatformPlayGamesClient(config);
            mLocalUser = new PlayGamesLocalUser(mClient);
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (sInstance == null) sInstance = new PlayGamesPlatform(new PlayGamesClientConfiguration());
                return sInstance;
            }
        }

        // Makes Play Games the platform behind UnityEngine.Social.
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            mClient.IncrementAchievement(achievementID, steps, callback);
        }

        internal void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            mClient.ReportProgress(achievementID, progress, callback);
        }

        ILocalUser ISocialPlatform.localUser { get { return mLocalUser; } }

        void ISocialPlatform.LoadAchievements(Action<IAchievement[]> callback) { mClient.LoadAchievements(callback); }

        void ISocialPlatform.ReportScore(long score, string board, Action<bool> callback) { mClient.SubmitScore(board, score, callback); }

        void ISocialPlatform.ShowAchievementsUI() { mClient.ShowAchievementsUI(); }

        void ISocialPlatform.ShowLeaderboardUI() { mClient.ShowLeaderboardUI(); }
    }

    /// <summary>
    /// Only Authenticate is given here; the plug-in's local user also carries the player's name, id
    /// and sign-in state.
    /// </summary>
    internal class PlayGamesLocalUser : ILocalUser
    {
        private readonly IPlayGamesClient mClient;

        internal PlayGamesLocalUser(IPlayGamesClient client)
        {
            mClient = client;
        }

        public void Authenticate(Action<bool> callback) { mClient.Authenticate(callback); }
    }

    // A loaded achievement: a copy of the service's state; a local change is sent by ReportProgress.
    internal class PlayGamesAchievement : IAchievement
    {
        private readonly string mId;
        private readonly bool mCompleted;

        internal PlayGamesAchievement(string id, double percentCompleted)
        {
            mId = id;
            this.percentCompleted = percentCompleted;
            mCompleted = percentCompleted >= 100;
        }

        public string id { get { return mId; } }

        public double percentCompleted { get; set; }

        public bool completed { get { return mCompleted; } }

        public void ReportProgress(Action<bool> callback)
        {
            PlayGamesPlatform.Instance.ReportProgress(mId, percentCompleted, callback);
        }
    }
}
