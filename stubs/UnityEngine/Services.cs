// Stand-in for Unity's engine, not Unity itself: the log, the data folder, PlayerPrefs, screen and
// quality settings, and the Social API's active platform.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    /// <summary>
    /// Writes to the console and raises Application.logMessageReceived.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Write(exception, LogType.Exception);
        }

        private static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.RaiseLog(text, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// The folder that Engine.Reset was given; it exists.
        /// </summary>
        public static string persistentDataPath { get; internal set; }

        internal static void RaiseLog(string text, LogType type)
        {
            if (logMessageReceived != null)
            {
                // Every message passes an empty stack trace in this stub, while Unity passes the
                // trace of the call.
                logMessageReceived(text, "", type);
            }
        }
    }

    /// <summary>
    /// Kept in memory; Save writes them to a file in the data folder, which the next run reads.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> s_values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int split = line.IndexOf('=');
                            s_values[line.Substring(0, split)] = line.Substring(split + 1);
                        }
                    }
                }
                return s_values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            return Values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Screen
    {
        public static int width
        {
            // Fixed at 1920 by 1080 in this stub, while Unity reports the real screen size.
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }

    public enum ShadowQuality
    {
        Disable,
        HardOnly,
        All
    }

    public static class QualitySettings
    {
        private static readonly string[] s_names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        private static int s_level;

        public static ShadowQuality shadows { get; set; }

        public static string[] names
        {
            get { return (string[])s_names.Clone(); }
        }

        public static int GetQualityLevel()
        {
            return s_level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            // applyExpensiveChanges is ignored here, and the change is written to the log, which
            // Unity does not do.
            s_level = index;
            Debug.Log("Quality level set to " + s_names[index]);
        }

        internal static void Reset()
        {
            s_level = 3;
            shadows = ShadowQuality.All;
        }
    }

    /// <summary>
    /// The Social API reads the platform that a plug-in made active.
    /// </summary>
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser
        {
            // Throws in this stub when no platform was set, unlike Unity, where Social.Active
            // falls back to a local platform.
            get { return Active.localUser; }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}
