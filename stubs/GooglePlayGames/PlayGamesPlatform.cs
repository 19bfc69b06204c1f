// Stand-in for the Google Play Games plug-in, not the plug-in: one device's account signs in, and
// the game's achievements and leaderboards are held here as the Play Console would hold them. The
// host names the account (none by default) and registers the achievements and boards; each
// account's progress is kept in a text file in the data folder, as the service keeps it across
// launches. The leaderboard and achievement screens are printed to the log.
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;

        /// <summary>
        /// The account signed in on this device, or null when there is none.
        /// </summary>
        public static string DeviceAccount;

        private static PlayGamesPlatform s_instance;

        private readonly PlayGamesLocalUser m_localUser = new PlayGamesLocalUser();
        private readonly Dictionary<string, Achievement> m_achievements = new Dictionary<string, Achievement>();
        private readonly Dictionary<string, long> m_leaderboards = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new PlayGamesPlatform();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// A new console with nothing registered and nobody signed in.
        /// </summary>
        public static void Reset(string deviceAccount)
        {
            DeviceAccount = deviceAccount;
            s_instance = null;
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Log("initialized");
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return m_localUser; }
        }

        public void AddAchievement(string id, int totalSteps, bool revealed)
        {
            m_achievements[id] = new Achievement { Id = id, TotalSteps = totalSteps, IsRevealed = revealed };
        }

        public void AddLeaderboard(string id)
        {
            m_leaderboards[id] = 0;
        }

        public void Authenticate(Action<bool> callback, bool silent)
        {
            m_localUser.m_userName = DeviceAccount;
            if (DeviceAccount != null)
            {
                Load();
            }
            Log(DeviceAccount == null ? "no account on this device, sign-in failed" : "signed in as " + DeviceAccount);
            callback(DeviceAccount != null);
        }

        public void SignOut()
        {
            m_localUser.m_userName = null;
        }

        public void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, long> board in m_leaderboards)
            {
                Debug.Log("Leaderboard " + board.Key + ": " + m_localUser.userName + " " + board.Value);
            }
        }

        public void ShowAchievementsUI()
        {
            foreach (Achievement achievement in m_achievements.Values)
            {
                Debug.Log("Achievement " + achievement.Id + ": " + (achievement.IsRevealed ? "" : "hidden, ")
                    + (achievement.IsUnlocked ? "unlocked" : achievement.CurrentSteps + "/" + achievement.TotalSteps));
            }
        }

        /// <summary>
        /// Keeps the best score per board.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool known = m_leaderboards.ContainsKey(board);
            if (known)
            {
                m_leaderboards[board] = Math.Max(m_leaderboards[board], score);
                Save();
            }
            Call(callback, known);
        }

        public void IncrementAchievement(string id, int steps, Action<bool> callback)
        {
            Achievement achievement = GetAchievement(id);
            if (achievement != null)
            {
                achievement.CurrentSteps = Math.Min(achievement.CurrentSteps + steps, achievement.TotalSteps);
                achievement.IsUnlocked |= achievement.CurrentSteps == achievement.TotalSteps;
                achievement.IsRevealed |= achievement.IsUnlocked;
                Save();
            }
            Call(callback, achievement != null);
        }

        /// <summary>
        /// 100 or more unlocks; less sets the steps to that share of the total.
        /// </summary>
        public void ReportProgress(string id, double progress, Action<bool> callback)
        {
            Achievement achievement = GetAchievement(id);
            if (achievement != null)
            {
                achievement.CurrentSteps = Math.Max(achievement.CurrentSteps, (int)(Math.Min(progress, 100.0) / 100.0 * achievement.TotalSteps));
                achievement.IsUnlocked |= progress >= 100.0;
                achievement.IsRevealed |= achievement.IsUnlocked;
                Save();
            }
            Call(callback, achievement != null);
        }

        public void UnlockAchievement(string id, Action<bool> callback)
        {
            ReportProgress(id, 100.0, callback);
        }

        public void RevealAchievement(string id, Action<bool> callback)
        {
            Achievement achievement = GetAchievement(id);
            if (achievement != null)
            {
                achievement.IsRevealed = true;
                Save();
            }
            Call(callback, achievement != null);
        }

        /// <summary>
        /// Null for an id the console does not hold.
        /// </summary>
        public Achievement GetAchievement(string id)
        {
            Achievement achievement;
            return m_achievements.TryGetValue(id, out achievement) ? achievement : null;
        }

        /// <summary>
        /// The signed-in account's progress file, or null when nobody is signed in.
        /// </summary>
        private string FilePath
        {
            get { return m_localUser.authenticated ? Path.Combine(Application.persistentDataPath, "PlayGames-" + m_localUser.userName + ".txt") : null; }
        }

        /// <summary>
        /// Applies the account's saved progress over what the host registered; ids the console no
        /// longer holds are skipped.
        /// </summary>
        private void Load()
        {
            if (!File.Exists(FilePath))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] words = line.Split(' ');
                Achievement achievement = GetAchievement(words[1]);
                if (words[0] == "achievement" && achievement != null)
                {
                    achievement.CurrentSteps = int.Parse(words[2]);
                    achievement.IsRevealed = words[3] == "revealed";
                    achievement.IsUnlocked = words[4] == "unlocked";
                }
                else if (words[0] == "leaderboard" && m_leaderboards.ContainsKey(words[1]))
                {
                    m_leaderboards[words[1]] = long.Parse(words[2]);
                }
            }
        }

        /// <summary>
        /// Writes every achievement and board of the signed-in account; with nobody signed in
        /// nothing is kept.
        /// </summary>
        private void Save()
        {
            if (FilePath == null)
            {
                return;
            }
            List<string> lines = new List<string>();
            foreach (Achievement achievement in m_achievements.Values)
            {
                lines.Add("achievement " + achievement.Id + " " + achievement.CurrentSteps + " " + (achievement.IsRevealed ? "revealed" : "hidden")
                    + " " + (achievement.IsUnlocked ? "unlocked" : "locked"));
            }
            foreach (KeyValuePair<string, long> board in m_leaderboards)
            {
                lines.Add("leaderboard " + board.Key + " " + board.Value);
            }
            File.WriteAllLines(FilePath, lines);
        }

        private static void Call(Action<bool> callback, bool success)
        {
            if (callback != null)
            {
                callback(success);
            }
        }

        private static void Log(string message)
        {
            if (DebugLogEnabled)
            {
                Debug.Log("Play Games: " + message);
            }
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        internal string m_userName;

        public bool authenticated
        {
            get { return m_userName != null; }
        }

        public string userName
        {
            get { return m_userName; }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }

    public class Achievement
    {
        public string Id { get; set; }
        public int CurrentSteps { get; set; }
        public int TotalSteps { get; set; }
        public bool IsRevealed { get; set; }
        public bool IsUnlocked { get; set; }
    }
}
