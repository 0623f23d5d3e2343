// Stand-in for the Play Games native client: signs in a local player and keeps achievements and scores in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.Native
{
    public class NativeClient : IPlayGamesClient
    {
        // An achievement the service knows (from achievements.txt); totalSteps > 0 makes it incremental.
        private class Definition
        {
            public string id;
            public string name;
            public int totalSteps;
            public long Total { get { return totalSteps > 0 ? totalSteps : 1; } }
        }

        private readonly List<Definition> definitions = new List<Definition>();
        private bool authenticated;

        /// <summary>
        /// The configuration and client are ignored. Achievements come from achievements.txt beside
        /// the program rather than from the service, and a missing file leaves the list empty, so
        /// every id is reported unknown.
        /// </summary>
        public NativeClient(PlayGamesClientConfiguration config, AndroidClient client)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "achievements.txt");
            if (!File.Exists(path))
            {
                Logger.e("No achievement list at " + path);
                return;
            }
            // Lines: id [name [total steps]]; '#' starts a comment line.
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0 || f[0].StartsWith("#")) continue;
                definitions.Add(new Definition { id = f[0], name = f.Length > 1 ? f[1] : f[0], totalSteps = f.Length > 2 ? int.Parse(f[2]) : 0 });
            }
        }

        // The player's stored state, under the data path: "achievement <id> <steps>" (a standard one has 1
        // step, its unlock) and "score <board> <best score>" lines.
        private static string StorePath { get { return UnityEngine.Application.persistentDataPath + "playgames.txt"; } }

        /// <summary>
        /// Progress and scores are read from one local file rather than from the service, so they
        /// belong to this device only.
        /// </summary>
        private static Dictionary<string, long> Load()
        {
            var state = new Dictionary<string, long>();
            if (File.Exists(StorePath))
                foreach (string line in File.ReadAllLines(StorePath))
                {
                    string[] f = line.Split(' ');
                    if (f.Length == 3) state[f[0] + " " + f[1]] = long.Parse(f[2], CultureInfo.InvariantCulture);
                }
            return state;
        }

        private static void Save(Dictionary<string, long> state)
        {
            File.WriteAllLines(StorePath, state.Select(p => p.Key + " " + p.Value.ToString(CultureInfo.InvariantCulture)));
        }

        private static long Steps(Dictionary<string, long> state, Definition d)
        {
            long steps;
            return state.TryGetValue("achievement " + d.id, out steps) ? steps : 0;
        }

        // False (logged) when no player is signed in.
        private bool SignedIn(string call)
        {
            if (!authenticated) Logger.e(call + ": no player is signed in");
            return authenticated;
        }

        // The signed-in player's achievement with this id, or null (logged) when there is none.
        private Definition Known(string id, string call)
        {
            if (!SignedIn(call)) return null;
            Definition d = definitions.Find(a => a.id == id);
            if (d == null) Logger.e(call + ": unknown achievement " + id);
            return d;
        }

        // Steps only grow, up to the total.
        private static void Store(Definition d, Func<long, long> update)
        {
            var state = Load();
            long old = Steps(state, d);
            state["achievement " + d.id] = Math.Max(old, Math.Min(d.Total, update(old)));
            Save(state);
        }

        /// <summary>
        /// Sign-in succeeds at once, with no sign-in screen and no failure case, unlike the
        /// plug-in, whose sign-in goes through the Play Games service and can fail; the flag then
        /// stays set for this object's life.
        /// </summary>
        void IPlayGamesClient.Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Logger.d("Signed in the local player");
            callback(true);
        }

        void IPlayGamesClient.LoadAchievements(Action<IAchievement[]> callback)
        {
            if (!SignedIn("LoadAchievements"))
            {
                callback(new IAchievement[0]);
                return;
            }
            var state = Load();
            callback(definitions.Select(d => (IAchievement)new PlayGamesAchievement(d.id, Steps(state, d) * 100.0 / d.Total)).ToArray());
        }

        // An incremental achievement gets the steps matching the percentage; any progress unlocks a standard one.
        void IPlayGamesClient.ReportProgress(string id, double percent, Action<bool> callback)
        {
            Definition d = Known(id, "ReportProgress");
            if (d != null) Store(d, old => d.totalSteps > 0 ? (long)Math.Round(percent / 100 * d.totalSteps) : (percent > 0 ? 1 : 0));
            callback(d != null);
        }

        void IPlayGamesClient.IncrementAchievement(string id, int steps, Action<bool> callback)
        {
            Definition d = Known(id, "IncrementAchievement");
            if (d != null && d.totalSteps == 0)
            {
                Logger.e("IncrementAchievement: " + id + " is not incremental");
                d = null;
            }
            if (d != null) Store(d, old => old + steps);
            callback(d != null);
        }

        // A leaderboard keeps the player's best score.
        void IPlayGamesClient.SubmitScore(string board, long score, Action<bool> callback)
        {
            if (!SignedIn("ReportScore"))
            {
                callback(false);
                return;
            }
            var state = Load();
            long best;
            if (!state.TryGetValue("score " + board, out best) || score > best) state["score " + board] = score;
            Save(state);
            callback(true);
        }

        /// <summary>
        /// Progress is written to the engine's log instead of opening the Play Games achievements
        /// screen. For example, 3 of 10 steps gives 3 * 100 / 10 = 30 and logs 30% (3/10).
        /// </summary>
        void IPlayGamesClient.ShowAchievementsUI()
        {
            if (!SignedIn("ShowAchievementsUI")) return;
            var state = Load();
            UnityEngine.Debug.Log("Achievements:");
            foreach (Definition d in definitions)
            {
                long steps = Steps(state, d);
                string progress = steps >= d.Total ? "completed" : (steps * 100 / d.Total) + "%";
                if (d.totalSteps > 0) progress += " (" + steps + "/" + d.totalSteps + ")";
                UnityEngine.Debug.Log("  " + d.name + " (" + d.id + "): " + progress);
            }
        }

        /// <summary>
        /// Each stored board's best score goes to the log instead of the leaderboard screen;
        /// Substring(6) drops the "score " key prefix.
        /// </summary>
        void IPlayGamesClient.ShowLeaderboardUI()
        {
            if (!SignedIn("ShowLeaderboardUI")) return;
            var scores = Load().Where(p => p.Key.StartsWith("score ")).ToList();
            UnityEngine.Debug.Log(scores.Count == 0 ? "Leaderboards: no scores" : "Leaderboards:");
            foreach (var p in scores) UnityEngine.Debug.Log("  " + p.Key.Substring(6) + ": " + p.Value);
        }
    }
}
