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
    /// What the full-screen ads share: loaded once per load, used up when shown, closed by the
    /// viewer a moment after it opens.
    /// </summary>
    public abstract class FullScreenAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        private bool m_loaded;

        protected void Load()
        {
            AdNetwork.Load(
                () => { m_loaded = true; if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); },
                args => { if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, args); });
        }

        public bool IsLoaded()
        {
            return m_loaded;
        }

        /// <summary>
        /// Opens a loaded ad and uses it up; with none loaded nothing happens and it says false. On
        /// a later frame whileOpen runs and the viewer closes the ad.
        /// </summary>
        protected bool Open(string ad, Action whileOpen)
        {
            if (!m_loaded)
            {
                return false;
            }
            m_loaded = false;
            Debug.Log("Ad: " + ad + " shown");
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            AdNetwork.Later(() =>
            {
                whileOpen();
                Debug.Log("Ad: " + ad + " closed by the viewer");
                if (OnAdClosed != null)
                {
                    OnAdClosed(this, EventArgs.Empty);
                }
            });
            return true;
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        private readonly string m_adUnitId;

        public InterstitialAd(string adUnitId)
        {
            m_adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            Open("interstitial " + m_adUnitId, () => { });
        }

        public void Destroy()
        {
            Debug.Log("Ad: interstitial " + m_adUnitId + " released");
        }
    }

    /// <summary>
    /// One shared video. It pays AdNetwork's reward before it closes, or closes unpaid when that
    /// amount is 0.
    /// </summary>
    public class RewardBasedVideoAd : FullScreenAd
    {
        internal static RewardBasedVideoAd s_instance;

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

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
            Load();
        }

        public void Show()
        {
            bool opened = Open("reward video", () =>
            {
                if (AdNetwork.RewardAmount > 0 && OnAdRewarded != null)
                {
                    OnAdRewarded(this, new Reward { Type = AdNetwork.RewardType, Amount = AdNetwork.RewardAmount });
                }
            });
            if (opened && OnAdStarted != null)
            {
                OnAdStarted(this, EventArgs.Empty);
            }
        }
    }
}
