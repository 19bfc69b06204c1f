// Stand-in for the Google Mobile Ads SDK, not the SDK: an ad network that serves blank ads to the
// game on this machine. Its settings are the host's: whether it has ads, and what the rewarded ad
// unit pays.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class AdNetwork
    {
        /// <summary>
        /// A request's answer comes this many frames later, never inside the call.
        /// </summary>
        private const int ANSWER_DELAY_FRAMES = 25;

        public static bool HasAds = true;
        public static string RewardType = "lives";
        public static double RewardAmount = 3;

        private static AdNetworkRunner s_runner;

        /// <summary>
        /// New settings, and a reward video with nothing loaded.
        /// </summary>
        public static void Reset(bool hasAds, string rewardType, double rewardAmount)
        {
            HasAds = hasAds;
            RewardType = rewardType;
            RewardAmount = rewardAmount;
            RewardBasedVideoAd.s_instance = null;
        }

        internal static void Later(Action answer)
        {
            if (!s_runner)
            {
                GameObject runner = new GameObject("Ad Network (stand-in)");
                UnityEngine.Object.DontDestroyOnLoad(runner);
                s_runner = runner.AddComponent<AdNetworkRunner>();
            }
            s_runner.m_answers.Add(new KeyValuePair<int, Action>(Time.frameCount + ANSWER_DELAY_FRAMES, answer));
        }

        /// <summary>
        /// Answers a load with loaded while the network has ads, else with a failure.
        /// </summary>
        internal static void Load(Action loaded, Action<AdFailedToLoadEventArgs> failed)
        {
            Later(() =>
            {
                if (HasAds)
                {
                    loaded();
                }
                else
                {
                    failed(new AdFailedToLoadEventArgs { Message = "No fill: the ad network has no ads" });
                }
            });
        }
    }

    /// <summary>
    /// Delivers the network's answers on the main thread, in Update.
    /// </summary>
    internal class AdNetworkRunner : MonoBehaviour
    {
        internal readonly List<KeyValuePair<int, Action>> m_answers = new List<KeyValuePair<int, Action>>();

        private void Update()
        {
            foreach (KeyValuePair<int, Action> answer in m_answers.ToArray())
            {
                if (Time.frameCount >= answer.Key)
                {
                    m_answers.Remove(answer);
                    answer.Value();
                }
            }
        }
    }
}
