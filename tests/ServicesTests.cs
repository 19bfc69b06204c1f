/*
 * Drives the ad managers and the Play Games wrapper through the GameTest harness. Each test calls
 * Start, whose arguments sign a player in, make ad loads fail or set the reward amount. It then
 * advances simulated time with Run("wait ...") and asserts on log line counts or platform state.
 * Rewards are captured by subscribing OnReward to the static UpdateEarnedHealthEvent. It is
 * unsubscribed in finally, since a static event would otherwise keep feeding later tests.
 */
using System.Collections.Generic;
using GooglePlayGames;
using Xunit;

/// <summary>
/// Ads and Play Games through the SDK stand-ins.
/// </summary>
public class ServicesTests : GameTest
{
    private const string PLAY_10 = "YOUR_ACHIEVEMENT_PLAY_10_GAMES_ID";
    private const string PLAY_100 = "YOUR_ACHIEVEMENT_PLAY_100_GAMES_ID";
    private const string PLAY_1000 = "YOUR_ACHIEVEMENT_PLAY_1000_GAMES_ID";

    /// <summary>
    /// Collects every amount the reward event raises, in order, so a test checks both how many
    /// reports arrived and their values.
    /// </summary>
    private readonly List<double> m_rewards = new List<double>();

    private void OnReward(double amount)
    {
        m_rewards.Add(amount);
    }

    [Fact]
    public void BannerLoadsShowsHidesAndReloadsAfterAFailure()
    {
        Start();
        Run("wait 0.6");
        Assert.Equal(2, Count("AdmobBannerManager : OnAdLoaded event received."));
        AdmobManager.Instance.BannerManager.ShowBannerAd(true);
        // Shows then hides the banner; the next wait must add exactly one more load, taking the
        // count from 2 to 3.
        AdmobManager.Instance.BannerManager.ShowBannerAd(false);
        Assert.Contains("Ad: banner unknown shown at the Bottom", Log);
        Run("wait 0.6");
        Assert.Equal(3, Count("AdmobBannerManager : OnAdLoaded event received."));

        // A false second argument makes loads fail; at least three failure lines within 1.1 s
        // shows the manager keeps retrying.
        Start(null, false);
        Run("wait 1.1");
        Assert.True(Count("AdmobBannerManager: Banner ad Failed to load: ") >= 3);
    }

    [Fact]
    public void InterstitialShowsOnlyWhenLoadedAndReloadsAfterCloseOrFailure()
    {
        Start();
        AdmobManager.Instance.InterstitialManager.ShowInterstitial();
        // A show before any load completes must log nothing.
        Assert.Equal(0, Count("Ad: interstitial unknown shown"));
        Run("wait 0.6");
        AdmobManager.Instance.InterstitialManager.ShowInterstitial();
        Assert.Equal(1, Count("Ad: interstitial unknown shown"));
        // This wait lets the shown interstitial close, and the close starts a reload, so the next
        // show succeeds and the count reaches 2.
        Run("wait 1.1");
        Assert.Contains("AdmobInterstitialManager : OnAdClosed event received.", Log);
        AdmobManager.Instance.InterstitialManager.ShowInterstitial();
        Assert.Equal(2, Count("Ad: interstitial unknown shown"));

        Start(null, false);
        Run("wait 1.1");
        Assert.True(Count("AdmobInterstitialManager: Banner ad Failed to load: ") >= 2);
    }

    [Fact]
    public void RewardVideoReportsTheRewardAmount()
    {
        Start(null, true, 2);
        RewardVideoManager.UpdateEarnedHealthEvent += OnReward;
        try
        {
            Run("wait 0.6");
            AdmobManager.Instance.RewardVideoManager.ShowRewardVideo();
            Run("wait 0.6");
            Assert.Equal(new double[] { 2 }, m_rewards);
        }
        finally
        {
            RewardVideoManager.UpdateEarnedHealthEvent -= OnReward;
        }
    }

    [Fact]
    public void RewardVideoReportsZeroWhenNotLoadedFailedOrClosedUnrewarded()
    {
        RewardVideoManager.UpdateEarnedHealthEvent += OnReward;
        try
        {
            Start();
            AdmobManager.Instance.RewardVideoManager.ShowRewardVideo();
            // With nothing loaded, the show reports 0 at once, without any wait.
            Assert.Equal(new double[] { 0 }, m_rewards);

            Start(null, false);
            Run("wait 0.6");
            // A failed load also reports 0, so the list holds two zeros.
            Assert.Equal(new double[] { 0, 0 }, m_rewards);

            // A reward amount of 0 means the shown ad closes and still reports 0, giving three
            // zeros.
            Start(null, true, 0);
            Run("wait 0.6");
            AdmobManager.Instance.RewardVideoManager.ShowRewardVideo();
            Run("wait 0.6");
            Assert.Equal(new double[] { 0, 0, 0 }, m_rewards);
        }
        finally
        {
            RewardVideoManager.UpdateEarnedHealthEvent -= OnReward;
        }
    }

    [Fact]
    public void PlayGamesCallsReachTheConsoleOnlyWhenSignedIn()
    {
        Start();
        EASGamePlayServices services = EASGamePlayServices.Instance;
        services.UnlockAchievement(PLAY_10);
        services.RevealAchievement(PLAY_1000);
        services.LogScoreLeaderboard(500);
        // Before sign-in these calls are dropped: platform state stays unchanged and no
        // leaderboard success is logged.
        Assert.False(PlayGamesPlatform.Instance.GetAchievement(PLAY_10).IsUnlocked);
        Assert.False(PlayGamesPlatform.Instance.GetAchievement(PLAY_1000).IsRevealed);
        Assert.Equal(0, Count("Leaderboard update success"));

        Start("ann");
        services = EASGamePlayServices.Instance;
        services.ReportAchievementIncrement(PLAY_10, 2);
        // An increment of 2 giving 3 steps means this player starts the session with one step
        // already recorded.
        Assert.Equal(3, PlayGamesPlatform.Instance.GetAchievement(PLAY_10).CurrentSteps);
        services.ReportAchievementProgress(PLAY_10);
        Assert.True(services.IsAchievementUnlocked(PLAY_10));
        services.UnlockAchievement(PLAY_1000);
        Assert.True(services.IsAchievementUnlocked(PLAY_1000));
        Assert.True(services.IsAchievementRevealed(PLAY_1000));
        services.RevealAchievement(PLAY_100);
        Assert.True(services.IsAchievementRevealed(PLAY_100));
        services.LogScoreLeaderboard(500);
        services.LogLevelsLeaderboard(2);
        Assert.Equal(2, Count("Leaderboard update success: True"));
        // Starting again as the same player keeps the posted scores, which the Leaderboards button
        // writes to the log.
        Start("ann");
        Run("click Leaderboards");
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_SCORE_ID: ann 500", Log);
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_LEVEL_ID: ann 2", Log);
    }
}
