/*
 * Keeps one persistent ad root object. On Start it adds the reward video, banner and interstitial
 * managers to its own GameObject and exposes them through properties that only it can set. The
 * unit ids and the banner flag come from inspector fields, and the Android ids are the ones passed
 * to the managers.
 */
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
    public static AdmobManager Instance = null;

    public RewardVideoManager RewardVideoManager { get; private set; }
    public AdmobBannerManager BannerManager { get; private set; }
    public AdmobInterstitialManager InterstitialManager { get; private set; }


    [Header("Reward Based Video Ads")]
    [SerializeField]
    private string m_rewardVideoIdAndroid = "unknown";
    [SerializeField]
    private string m_rewardVideoIdIOS = "YOUR_IOS_ID_HERE";

    [Space]
    [Header("Banner Ads")]
    [SerializeField]
    private string m_bannerIdAndroid = "unknown";
    [SerializeField]
    private string m_bannerIdIOS = "YOUR_IOS_ID_HERE";
    [SerializeField]
    private bool m_showBannerAfterInit;

    [Space]
    [Header("Interstitial Ads")]
    [SerializeField]
    private string m_interstitialIdAndroid = "unknown";
    [SerializeField]
    private string m_interstitialIdIOS = "YOUR_IOS_ID_HERE";

    #region Initilize

    private void Awake()
    {
        // The first instance becomes Instance and survives scene loads; any later copy destroys
        // its own GameObject, so the managers are built on one object only.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(Instance);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // This runs in Start, after Awake has settled the singleton. Each factory call adds a
        // component whose own Start runs later.
        CreateRewardVideoManager();
        CreateBannerManager();
        CreateInterstitialManager();
    }

    private void CreateRewardVideoManager()
    {
        RewardVideoManager = global::RewardVideoManager.CreateRewardVideoManager(this.gameObject, m_rewardVideoIdAndroid);
    }

    private void CreateBannerManager()
    {
        BannerManager = AdmobBannerManager.CreateBannerManager(this.gameObject, m_bannerIdAndroid, m_showBannerAfterInit);
    }

    private void CreateInterstitialManager()
    {
        InterstitialManager = AdmobInterstitialManager.CreateInterstitialManager(this.gameObject, m_interstitialIdAndroid);
    }

    #endregion
}
