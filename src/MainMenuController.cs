/*
 * Runs the main menu by playing or stopping music to match GameManager's sound flag and forwarding
 * play, load and game-services buttons. It swaps the main and options panels through one animator
 * bool and toggles the shadow and graphics quality settings. Failed game-services logins are
 * counted in PlayerPrefs so the warning popup appears only now and then. Awake hides the popup and
 * registers the login-fail callback; Start fetches the AudioSource, applies the music state and
 * labels the shadows button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(AudioSource))]
public class MainMenuController : MonoBehaviour
{
    private AudioSource m_menuBackgroundMusic;
    [SerializeField]
    private Animator m_canvasAnimator;
    [SerializeField]
    private Text m_shadowsButtonText;
    [SerializeField]
    private GameObject m_warningPopup;

    /// <summary>
    /// Reset value of the stored counter: the popup shows on the first failure, stays hidden for
    /// the next six, then shows again on the eighth.
    /// </summary>
    private const int GPG_LOGIN_FAILS_BETWEEN_SHOW_WARNING = 6;

    void Awake()
    {
        OnClickCloseWarningPopup();//we need to be sure that this popup never activated when scene first loaded

        EASGamePlayServices.Instance.SetLoginFailCallback(OnGameServicesLoginFailed);
    }

    void Start()
    {
        // RequireComponent guarantees an AudioSource on this object, so the lookup normally finds
        // one.
        m_menuBackgroundMusic = GetComponent<AudioSource>();
        HandleBackgroundMusic();
        SetShadowButtonText();
    }

    public void PlayGame()
    {
        GameManager.Instance.OnReplay();
    }

    public void ToggleSound()
    {
        HandleBackgroundMusic();
    }

    public void LoadGame()
    {
        GameManager.Instance.LoadGame(true);
    }

    private void HandleBackgroundMusic()
    {
        if (m_menuBackgroundMusic != null)
        {
            if(GameManager.Instance.m_soundOn)
            {
                m_menuBackgroundMusic.Play();
            }
            else
            {
                m_menuBackgroundMusic.Stop();
            }
        }
    }

    /// <summary>
    /// Trigger translation animator for show option panel and hide main panel.
    /// </summary>
    public void ShowOptionsPanel()
    {
        if (m_canvasAnimator != null)
        {
            // The same bool drives both directions; HideOptionsPanel sets it back to false.
            m_canvasAnimator.SetBool("changeButtonsToOptPanel", true);
        }
        else
        {
            Debug.LogWarning(this.GetType().ToString() + ": m_canvasAnimator must be setup in editor ");
        }

    }

    /// <summary>
    /// Trigger translation animator for hide option panel and show main panel.
    /// </summary>
    public void HideOptionsPanel()
    {
        if (m_canvasAnimator != null)
        {
            m_canvasAnimator.SetBool("changeButtonsToOptPanel", false);
        }
        else
        {
            Debug.LogWarning(this.GetType().ToString() + ": m_canvasAnimator must be setup in editor ");
        }
    }

    public void OnShadowsButtonClick()
    {
        // Any setting other than All, including HardOnly, switches to All, so the button works as
        // a two-state toggle.
        if (QualitySettings.shadows == ShadowQuality.All)
        {
            QualitySettings.shadows = ShadowQuality.Disable;
        }
        else
        {
            QualitySettings.shadows = ShadowQuality.All;
        }

        SetShadowButtonText();
    }

    private void SetShadowButtonText()
    {
        // The default label covers both Disable and HardOnly, matching the toggle above.
        string shadowButtonText = "SHADOWS OFF";

        if (QualitySettings.shadows == ShadowQuality.All)
        {
            shadowButtonText = "SHADOWS ON";
        }

        if (m_shadowsButtonText != null)
        {
            SetText(m_shadowsButtonText, shadowButtonText);
        }
        else
        {
            Debug.LogWarning(this.GetType().ToString() + ": m_shadowsButtonText is null.");
        }

    }

    private void SetText(Text txt, string text)
    {
        if (txt != null)
        {
            txt.text = text;
        }
        else
        {
            Debug.LogWarning(this.GetType().ToString() + ": SetText : Text  txt is null.");
        }
    }

    public void OnGraphicsQualityButtonClick()
    {
        // The quality level is chosen by the name of the currently selected UI object, expected to
        // be the clicked button; it must equal a QualitySettings name ignoring case.
        string buttonName = EventSystem.current.currentSelectedGameObject.name;
        string[] qualityNames = QualitySettings.names;

        for (int i = 0; i < qualityNames.Length; ++i)
        {
            if (qualityNames[i].Equals(buttonName, System.StringComparison.OrdinalIgnoreCase))
            {
                // The first matching index wins; if no name matches, the quality level stays
                // unchanged.
                QualitySettings.SetQualityLevel(i, true);
                break;
            }
        }
    }

    public void OnClickCloseWarningPopup()
    {
        if (m_warningPopup != null)
        {
            m_warningPopup.SetActive(false);
        }
    }

    public void OnGameServicesLoginFailed()
    {
        // A missing key reads as 0, so the very first failure shows the popup.
        int warningCounter = PlayerPrefs.GetInt(Tags.GOOGLE_PLAY_GAMES_CAN_NOT_LOGIN_POPUP_PROP_NAME, 0);

        if (m_warningPopup != null)
        {
            if (warningCounter <= 0)
            {
                // Example: 0 shows the popup and stores 6; the next six failures store 5 down to
                // 0, and the one after shows it again.
                warningCounter = GPG_LOGIN_FAILS_BETWEEN_SHOW_WARNING;

                m_warningPopup.SetActive(true);
            }
            else
            {
                warningCounter--;
            }
            // The counter is stored only when a popup is assigned, so without one it never
            // advances.
            PlayerPrefs.SetInt(Tags.GOOGLE_PLAY_GAMES_CAN_NOT_LOGIN_POPUP_PROP_NAME, warningCounter);
            PlayerPrefs.Save();
        }
    }

    public void OnShowLeaderboards()
    {
        EASGamePlayServices.Instance.ShowLeaderboards();
    }
    public void OnShowAchievements()
    {
        EASGamePlayServices.Instance.ShowAchievements();
    }

}
