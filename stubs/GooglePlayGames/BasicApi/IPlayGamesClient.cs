// Stand-in for the Play Games plug-in's client interface, its configuration and the editor's DummyClient.
using System;
using GooglePlayGames.OurUtils;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    // What the platform asks of a client; the members are the plug-in's own business.
    public interface IPlayGamesClient
    {
        internal void Authenticate(Action<bool> callback);
        internal void LoadAchievements(Action<IAchievement[]> callback);
        internal void ReportProgress(string id, double percent, Action<bool> callback);
        internal void IncrementAchievement(string id, int steps, Action<bool> callback);
        internal void SubmitScore(string board, long score, Action<bool> callback);
        internal void ShowAchievementsUI();
        internal void ShowLeaderboardUI();
    }

    public struct PlayGamesClientConfiguration
    {
    }

    // The editor's client: nothing signs in and every call fails.
    public class DummyClient : IPlayGamesClient
    {
        private static void LogUsage()
        {
            Logger.d("Received method call on DummyClient - using stub implementation.");
        }

        void IPlayGamesClient.Authenticate(Action<bool> callback) { LogUsage(); callback(false); }
        void IPlayGamesClient.LoadAchievements(Action<IAchievement[]> callback) { LogUsage(); callback(new IAchievement[0]); }
        void IPlayGamesClient.ReportProgress(string id, double percent, Action<bool> callback) { LogUsage(); callback(false); }
        void IPlayGamesClient.IncrementAchievement(string id, int steps, Action<bool> callback) { LogUsage(); callback(false); }
        void IPlayGamesClient.SubmitScore(string board, long score, Action<bool> callback) { LogUsage(); callback(false); }
        void IPlayGamesClient.ShowAchievementsUI() { LogUsage(); }
        void IPlayGamesClient.ShowLeaderboardUI() { LogUsage(); }
    }
}
