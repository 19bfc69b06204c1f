/*
 * Wraps one Google Mobile Ads bottom smart banner on the GameObject it is added to.
 * CreateBannerManager sets the unit id and show flag before Unity runs Start. Start creates the
 * BannerView, attaches the load, fail and close handlers, requests an ad, and then shows or hides
 * it. A failed load, a close and a hide each start a new request, so a fresh ad keeps loading.
 * OnEnable and OnDisable attach and detach the handlers, and OnDestroy releases the native view.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;


public class AdmobBannerManager : MonoBehaviour
{
    private string m_adUnitId;
    private BannerView m_bannerView;
    private bool m_showAfterInit;

    #region Initialize

    /// <summary>
    /// The fields are set here rather than in Awake because AddComponent runs Awake at once, while
    /// Start runs later and is the first place the id is read.
    /// </summary>
    public static AdmobBannerManager CreateBannerManager(GameObject where, string adUnitId, bool showBannerAfterInit)
    {
        var banner = where.AddComponent<AdmobBannerManager>();
        banner.m_adUnitId = adUnitId;
        banner.m_showAfterInit = showBannerAfterInit;
        return banner;
    }

    private void Awake()
    {
        
    }

    private void Start()
    {
        if( m_bannerView != null)
            Debug.Log("BannerView created, unitId " + m_adUnitId);

        // OnEnable already ran before Start while the view was still null, so the next line is the
        // first time the handlers are attached.
        m_bannerView = new BannerView(m_adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        RegisterBannerHandlers();

        RequestBanner();
        ShowBannerAd(m_showAfterInit);
    }

    #endregion

    #region Handlers

    private void OnEnable()
    {
        // Does nothing on the first enable; only re-enables after Start reattach the handlers that
        // OnDisable detached.
        RegisterBannerHandlers();
    }

    private void OnDisable()
    {
        UnRegisterBannerHandlers();
    }

    private void OnDestroy()
    {
        if (m_bannerView != null)
        {
            Debug.Log("OnDestroy: Releasing BannerView ");
            m_bannerView.Destroy();
        }
    }

    private void RegisterBannerHandlers()
    {
        if(m_bannerView != null)
        {
            m_bannerView.OnAdLoaded += HandleOnAdLoaded;
            m_bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            m_bannerView.OnAdClosed += HandleOnAdClosed;
        }
    }

    private void UnRegisterBannerHandlers()
    {
        if (m_bannerView != null)
        {
            m_bannerView.OnAdLoaded -= HandleOnAdLoaded;
            m_bannerView.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
            m_bannerView.OnAdClosed -= HandleOnAdClosed;
        }
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("AdmobBannerManager : OnAdLoaded event received.");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("AdmobBannerManager: Banner ad Failed to load: " + args.Message);
        RequestBanner();
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        Debug.Log("AdmobBannerManager : OnAdClosed event received.");
        RequestBanner();
    }

    #endregion

    // Create Request and Call AdLoad
    private void RequestBanner()
    {
        AdRequest request = new AdRequest.Builder().Build();

        if ( m_bannerView != null )
            m_bannerView.LoadAd(request);
    }

    public void ShowBannerAd(bool bShow)
    {
        if(m_bannerView != null)
        {
            if (bShow)
            {
                m_bannerView.Show();
            }
            else
            {
                m_bannerView.Hide();
                // Hiding also requests a new ad, so the banner has fresh content when it is shown
                // again.
                RequestBanner();
            }
        }
        else
        {
            Debug.LogWarning("AdmobBannerManager: Can not show banner Ad, m_bannerView is null");
        }
    }
}
