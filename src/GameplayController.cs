/*
 * Drives the gameplay HUD by caching the score, health and level labels and refreshing them when
 * GameManager reports changed data or the gameplay scene loads. It shows or hides the pause, shoot
 * and jump buttons as the game starts, stops, pauses, resumes or finishes a level. Scene and
 * GameManager subscriptions exist only between OnEnable and OnDisable. Button handlers forward
 * each action to the GameManager singleton, which owns the score, health, level and sound state.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class GameplayController : MonoBehaviour
{
    [SerializeField]
    private Button m_pauseButton;
    [SerializeField]
    private Button m_shootButton;
    [SerializeField]
    private Button m_jumpButton;
    [SerializeField]
    private AudioSource m_backgroundMusicAudioSource;

    private Text m_scoreText;
    private Text m_healthText;
    private Text m_levelText;

	void Awake ()
	{
        // Labels are found once by object name; RefreshScoreUI depends on them, and Awake runs
        // before OnEnable subscribes it.
        m_scoreText = GameObject.Find(Tags.SCORE_TEXT_OBJ).GetComponent<Text>();
        m_healthText = GameObject.Find(Tags.HEALTH_TEXT_OBJ).GetComponent<Text>();
        m_levelText = GameObject.Find(Tags.LEVEL_TEXT_OBJ).GetComponent<Text>();
    }

    void Start()
    {
        // Music starts only if a source is assigned and sound is on; later changes go through
        // HandleBackgroundMusic.
        if (m_backgroundMusicAudioSource && GameManager.Instance.m_soundOn)
        {
            m_backgroundMusicAudioSource.Play();
        }
    }

	void OnEnable ()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneWasLoaded;
        GameManager.GameDataChangedEvent += RefreshScoreUI;
        GameManager.GameStartedEvent += OnGameStarted;
        GameManager.GameStoppedEvent += OnGameStopped;
    }

    void OnDisable()
    {
        // The GameManager events are static, so handlers left attached would keep calling into a
        // disabled or destroyed controller.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneWasLoaded;
        GameManager.GameDataChangedEvent -= RefreshScoreUI;
        GameManager.GameStartedEvent -= OnGameStarted;
        GameManager.GameStoppedEvent -= OnGameStopped;
    }

    private void OnGameStarted()
    {
        ToggleOnscreenButtons(true);
    }

    private void OnGameStopped()
    {
        ToggleOnscreenButtons(false);
    }

    private void OnSceneWasLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        // Loading any other scene leaves the HUD alone; here only the pause button is shown, while
        // shoot and jump wait for GameStartedEvent.
        if (scene.name == Tags.GAMEPLAY_SCENE)
        {
            RefreshScoreUI(); //reset score labels
            //show pause button;
            if (m_pauseButton)
            {
                m_pauseButton.gameObject.SetActive(true);
            }
        }
    }

    private void RefreshScoreUI()
    {
        m_scoreText.text = GameManager.Instance.m_score.ToString();
        m_healthText.text = GameManager.Instance.m_health.ToString();
        m_levelText.text = GameManager.Instance.m_level.ToString();
    }

    public void OnPauseGame()
    {
        // Buttons are hidden before GameManager pauses, so they are already gone when the pause
        // state takes effect.
        ToggleOnscreenButtons(false);
        GameManager.Instance.OnPauseGame();
    }

    private void ToggleOnscreenButtons(bool buttonsVisible)
    {
        // Each button is optional; unassigned ones are skipped rather than failing the whole
        // toggle.
        if (m_pauseButton)
        {
            m_pauseButton.gameObject.SetActive(buttonsVisible);
        }
        if (m_shootButton)
        {
            m_shootButton.gameObject.SetActive(buttonsVisible);
        }
        if (m_jumpButton)
        {
            m_jumpButton.gameObject.SetActive(buttonsVisible);
        }
    }

    public void OnResumeGame()
    {
        ToggleOnscreenButtons(true);
        GameManager.Instance.OnResumeGame();
    }

    public void OnBackToMainMenu()
    {
        GameManager.Instance.OnBackToMainMenu();
    }

    public void OnReplay()
    {
        // Replay shows only the pause button; shoot and jump come back when GameStartedEvent
        // fires.
        if (m_pauseButton)
        {
            m_pauseButton.gameObject.SetActive(true);
        }
        GameManager.Instance.OnReplay();
    }

    public void OnSaveGame()
    {
        GameManager.Instance.SaveGame();
        // Resuming after the save also restores the onscreen buttons hidden when the game was
        // paused.
        OnResumeGame();//and also resume
    }

    public void OnLoadGame()
    {
        GameManager.Instance.LoadGameFromPauseMenu();
    }

    public void ToggleSound()
    {
        HandleBackgroundMusic();
    }

    private void HandleBackgroundMusic()
    {
        // Reads the current m_soundOn flag and plays or stops the music to match it; the flag
        // itself is not changed here.
        if(m_backgroundMusicAudioSource != null)
        {
            if(GameManager.Instance.m_soundOn)
            {
                m_backgroundMusicAudioSource.Play();
            }
            else
            {
                m_backgroundMusicAudioSource.Stop();
            }
        }
    }

    public void OnLevelDone()
    {
        ToggleOnscreenButtons(false);
        GameManager.Instance.OnLevelDone();
    }
}
