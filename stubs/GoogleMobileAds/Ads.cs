// Stand-in for the Google Mobile Ads SDK, not the SDK: the ad types that the game calls. Loads are
// answered by AdNetwork; what an ad shows is written to the log, the console's view of the screen.
using System;
using UnityEngine;

// Nobody taps an ad here, so a banner is never closed and no ad leaves the application.
#pragma warning disable CS0067

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        private readonly string m_adUnitId;
        private readonly AdPosition m_position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_adUnitId = adUnitId;
            m_position = position;
        }

        public void LoadAd(AdRequest request)
        {
            AdNetwork.Load(
                () => { if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); },
                args => { if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, args); });
        }

        public void Show()
        {
            Debug.Log("Ad: banner " + m_adUnitId + " shown at the " + m_position);
        }

        public void Hide()
        {
            Debug.Log("Ad: banner " + m_adUnitId + " hidden");
        }

        public void Destroy()
        {
            Debug.Log("Ad: banner " + m_adUnitId + " released");
        }
    }

    /// <summary>
    /// Shown once per load; the viewer closes it a moment after it opens.
    /// </summary>
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        private readonly string m_adUnitId;
        private bool m_loaded;

        public InterstitialAd(string adUnitId)
        {
            m_adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            AdNetwork.Load(
                () => { m_loaded = true; if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); },
                args => { if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, args); });
        }

        public bool IsLoaded()
        {
            return m_loaded;
        }

        public void Show()
        {
            if (!m_loaded)
            {
                return;
            }
            m_loaded = false;
            Debug.Log("Ad: interstitial " + m_adUnitId + " shown");
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            AdNetwork.Later(() =>
            {
                Debug.Log("Ad: interstitial " + m_adUnitId + " closed by the viewer");
                if (OnAdClosed != null)
                {
                    OnAdClosed(this, EventArgs.Empty);
                }
            });
        }

        public void Destroy()
        {
            m_loaded = false;
        }
    }

    /// <summary>
    /// One shared video; a shown video is used up. It pays AdNetwork's reward, or closes unpaid
    /// when that amount is 0.
    /// </summary>
    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd s_instance;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        private bool m_loaded;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new RewardBasedVideoAd();
                }
                return s_instance;
            }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            AdNetwork.Load(
                () => { m_loaded = true; if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); },
                args => { if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, args); });
        }

        public bool IsLoaded()
        {
            return m_loaded;
        }

        public void Show()
        {
            if (!m_loaded)
            {
                return;
            }
            m_loaded = false;
            Debug.Log("Ad: reward video shown");
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            if (OnAdStarted != null)
            {
                OnAdStarted(this, EventArgs.Empty);
            }
            AdNetwork.Later(() =>
            {
                if (AdNetwork.RewardAmount > 0 && OnAdRewarded != null)
                {
                    OnAdRewarded(this, new Reward { Type = AdNetwork.RewardType, Amount = AdNetwork.RewardAmount });
                }
                Debug.Log("Ad: reward video closed by the viewer");
                if (OnAdClosed != null)
                {
                    OnAdClosed(this, EventArgs.Empty);
                }
            });
        }
    }
}
