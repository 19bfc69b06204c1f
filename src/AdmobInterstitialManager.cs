/*
 * Keeps one Google Mobile Ads interstitial loaded on the GameObject it is added to.
 * CreateInterstitialManager stores the unit id; Start creates the ad, attaches the handlers and
 * requests the first load. A failed load or a closed ad each trigger another request, so after a
 * show the next ad starts loading at once. ShowInterstitial displays the ad only when it reports
 * loaded, and otherwise asks for a new load instead of waiting.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;


public class AdmobInterstitialManager : MonoBehaviour
{
    private string m_adUnitId;
    private InterstitialAd m_interstitial;

    #region Initialize

    public static AdmobInterstitialManager CreateInterstitialManager(GameObject where, string adUnitId)
    {
        var interstitial = where.AddComponent<AdmobInterstitialManager>();
        interstitial.m_adUnitId = adUnitId;
        return interstitial;
    }

    private void Awake()
    {
    }

    private void Start()
    {
        m_interstitial = new InterstitialAd(m_adUnitId);
        // OnEnable ran with a null ad before Start, so this is the first attachment; later enables
        // reattach the handlers through OnEnable.
        RegisterInterstitialHandlers();
        RequestInterstitial();
    }

    #endregion

    #region Handlers

    private void OnEnable()
    {
        RegisterInterstitialHandlers();
    }

    private void OnDisable()
    {
        UnRegisterInterstitialHandlers();
    }

    private void OnDestroy()
    {
        if (m_interstitial != null)
        {
            Debug.Log("OnDestroy: Releasing Interstuitial ");
            m_interstitial.Destroy();
        }
    }

    private void RegisterInterstitialHandlers()
    {
        if (m_interstitial != null)
        {
            m_interstitial.OnAdLoaded += HandleOnAdLoaded;
            m_interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            m_interstitial.OnAdClosed += HandleOnAdClosed;
        }
    }

    private void UnRegisterInterstitialHandlers()
    {
        if (m_interstitial != null)
        {
            m_interstitial.OnAdLoaded -= HandleOnAdLoaded;
            m_interstitial.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
            m_interstitial.OnAdClosed -= HandleOnAdClosed;
        }
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("AdmobInterstitialManager : OnAdLoaded event received.");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("AdmobInterstitialManager: Banner ad Failed to load: " + args.Message);
        // Retries right after every failure, with no delay and no limit on the number of attempts.
        RequestInterstitial();
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        Debug.Log("AdmobInterstitialManager : OnAdClosed event received.");
        RequestInterstitial();
    }

    #endregion

    // Create Request and Call AdLoad
    private void RequestInterstitial()
    {
        AdRequest request = new AdRequest.Builder().Build();
        if (m_interstitial != null)
            m_interstitial.LoadAd(request);
    }

    public void ShowInterstitial()
    {
        if(m_interstitial != null)
        {
            // When the ad is not yet loaded, nothing is shown and the caller gets no signal; only
            // a new load is requested.
            if (m_interstitial.IsLoaded())
            {
                m_interstitial.Show();
            }
            else
            {
                RequestInterstitial();
            }
        }
        else
        {
            Debug.LogWarning("AdmobInterstitialManager: Can not show banner Ad, m_interstitial is null");
        }
    }
}
