/*
 * Loads and shows Google Mobile Ads reward-based videos through the shared
 * RewardBasedVideoAd.Instance and reports outcomes through the static UpdateEarnedHealthEvent.
 * Awake caches the singleton so that OnEnable, which runs next, can attach the handlers; Start
 * requests the first video. Listeners receive the reward amount when the ad rewards, and 0 when it
 * closes without a reward, is not loaded at show time, or fails to load. Closing the ad requests
 * the next video.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class RewardVideoManager : MonoBehaviour
{
    private RewardBasedVideoAd m_rewardBasedVideoAd;
    private string m_adUnitId;
    /// <summary>
    /// Cleared by ShowRewardVideo and after each close, and set by a reward; a close while it is
    /// false reports 0.
    /// </summary>
    private Boolean m_wasRewarded = true;

    #region Public Declarations

    public delegate void UpdateEarnedHealth(double amount);
    /// <summary>
    /// Static, so a listener can subscribe without holding a reference to this component; it is
    /// raised from the ad callbacks.
    /// </summary>
    public static event UpdateEarnedHealth UpdateEarnedHealthEvent;


    #endregion

    #region Initialize

    public static RewardVideoManager CreateRewardVideoManager(GameObject where, string adUnitId)
    {
        var videoManager = where.AddComponent<RewardVideoManager>();
        videoManager.m_adUnitId = adUnitId;
        return videoManager;
    }

    void Awake()
    {
        // Must run before OnEnable, which uses this field without a null check.
        m_rewardBasedVideoAd = RewardBasedVideoAd.Instance;
    }

    private void Start()
    {
        if (m_rewardBasedVideoAd != null)
            Debug.Log("RewardBasedVideoAd.Instance ref cached, unitId " + m_adUnitId);

        RequestRewardBasedVideo();
    }

    #endregion

    #region Handlers

    private void OnEnable()
    {
        RegisterRewardVideoHandlers();
    }

    private void OnDisable()
    {
        UnRegisterRewardVideoHandlers();
    }

    private void RegisterRewardVideoHandlers()
    {
        m_rewardBasedVideoAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
        m_rewardBasedVideoAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        m_rewardBasedVideoAd.OnAdOpening += HandleRewardBasedVideoOpened;
        m_rewardBasedVideoAd.OnAdStarted += HandleRewardBasedVideoStarted;
        m_rewardBasedVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
        m_rewardBasedVideoAd.OnAdClosed += HandleRewardBasedVideoClosed;
        m_rewardBasedVideoAd.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;


    }

    private void UnRegisterRewardVideoHandlers()
    {
        m_rewardBasedVideoAd.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        m_rewardBasedVideoAd.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        m_rewardBasedVideoAd.OnAdOpening -= HandleRewardBasedVideoOpened;
        m_rewardBasedVideoAd.OnAdStarted -= HandleRewardBasedVideoStarted;
        m_rewardBasedVideoAd.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        m_rewardBasedVideoAd.OnAdClosed -= HandleRewardBasedVideoClosed;
        m_rewardBasedVideoAd.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
    }

    private void HandleRewardBasedVideoLeftApplication(object sender, EventArgs e)
    {
    }
    
    
    private void HandleRewardBasedVideoClosed(object sender, EventArgs e)
    {
        // When Rewarded arrives before this close, it has already set the flag and sent its
        // amount, so nothing more is sent here. A skipped video leaves the flag false, so 0 is
        // sent.
        if( !m_wasRewarded && (UpdateEarnedHealthEvent != null) )
        {
            UpdateEarnedHealthEvent(0);
        }

        m_wasRewarded = false;
        RequestRewardBasedVideo(); //Call for another one
    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;

        Debug.Log("HandleRewardBasedVideoRewarded: reward taken. User rewarded with: " + amount + " " + type);

        m_wasRewarded = true;
        if (UpdateEarnedHealthEvent != null)
        {
            UpdateEarnedHealthEvent(amount);
        }
    }


    private void HandleRewardBasedVideoStarted(object sender, EventArgs e)
    {
    }
    
    private void HandleRewardBasedVideoOpened(object sender, EventArgs e)
    {
    }

    private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Debug.Log("HandleRewardBasedVideoFailedToLoad: reason: " + e.Message + ", request new video.");
        // Reports 0 so that a listener waiting on a show learns no reward is coming; no new load
        // is requested here.
        if (UpdateEarnedHealthEvent != null)
        {
            UpdateEarnedHealthEvent(0);
        }
    }

    private void HandleRewardBasedVideoLoaded(object sender, EventArgs e)
    {
    }
    #endregion

    #region Reward Video Control

    private void RequestRewardBasedVideo()
    {
        AdRequest request = new AdRequest.Builder().Build();
        
        m_rewardBasedVideoAd.LoadAd(request, m_adUnitId);
    }

    public void ShowRewardVideo()
    {
        // Cleared first, so that a later close with no reward is reported as 0.
        m_wasRewarded = false;
        if ( m_rewardBasedVideoAd.IsLoaded())
        {
            m_rewardBasedVideoAd.Show();
        }
        else
        {
            // An unloaded ad reports 0 at once and starts a new load; the caller has to try again
            // later.
            if (UpdateEarnedHealthEvent != null)
            {
                UpdateEarnedHealthEvent(0);
            }
            RequestRewardBasedVideo();
        }
    }
    #endregion
}
