using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Persistent singleton that holds the game's score, health, level and sound flag, starts and stops
/// levels, and saves and loads the game. It shares its object with the SceneLoader.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance = null;

    #region Public Declarations

    public delegate void GameEvent();
    public static event GameEvent GameStartedEvent;
    public static event GameEvent GameStoppedEvent;
    public static event GameEvent GameDataChangedEvent;
    public static event GameEvent OnGameSaved;

    #endregion

    private const int START_HEALTH = 3;
    private const float DEAD_STATE_DELAY = 2.0f;

    private const float LVL1_MONSTER_CHANCE = 0.25f;
    private const float LVL_MONSTER_CHANCE_ADD = 0.05f;
    private const float LVL1_HEALTH_CHANCE = 0.1f;
    private const float LVL_HEALTH_CHANCE_ADD = -0.01f;

    [HideInInspector]
    public bool m_soundOn = true;
    [HideInInspector]
    public int m_score;
    [HideInInspector]
    public int m_health = START_HEALTH;
    [HideInInspector]
    public int m_level = 1;

    [Tooltip("How many times the platform pool is reused before the level end is placed")]
    public int m_numberOfLevelRegenerations = 3;

    public LevelProps LevelProps { get; private set; }

    private SceneLoader m_sceneLoader;

    // Gameplay panels, found while still active when the gameplay scene loads
    private GameObject m_pausePanel;
    private GameObject m_gameOverPanel;
    private GameObject m_levelDonePanel;

    #region Initialize

    /// <summary>
    /// The first instance survives scene loads; a copy from a later menu load destroys its object.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(Instance);
            m_sceneLoader = GetComponent<SceneLoader>();
            SetLevelProps();
            SceneManager.sceneLoaded += OnSceneWasLoaded;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            SceneManager.sceneLoaded -= OnSceneWasLoaded;
        }
    }

    /// <summary>
    /// Panels are hidden before any Start runs; the game starts once the scene's objects have
    /// started, so the monsters that the level generator creates hear it too.
    /// </summary>
    private void OnSceneWasLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == Tags.GAMEPLAY_SCENE)
        {
            m_pausePanel = HidePanel(Tags.PAUSE_PANEL_OBJ);
            m_gameOverPanel = HidePanel(Tags.GAMEOVER_PANEL_OBJ);
            m_levelDonePanel = HidePanel(Tags.LEVEL_DONE_PANEL_OBJ);

            StartCoroutine(StartGameAfterSceneStarted());
        }
    }

    private GameObject HidePanel(string panelName)
    {
        GameObject panel = GameObject.Find(panelName);
        if (panel != null)
        {
            panel.SetActive(false);
        }
        else
        {
            Debug.LogWarning("GameManager: " + panelName + " is missing in the gameplay scene.");
        }
        return panel;
    }

    private IEnumerator StartGameAfterSceneStarted()
    {
        yield return null;
        RaiseEvent(GameStartedEvent);
    }

    #endregion

    private static void RaiseEvent(GameEvent gameEvent)
    {
        if (gameEvent != null)
        {
            gameEvent();
        }
    }

    private void SetLevelProps()
    {
        LevelProps = new LevelProps();
        LevelProps.m_levelMonsterChance = LVL1_MONSTER_CHANCE + (m_level - 1) * LVL_MONSTER_CHANCE_ADD;
        LevelProps.m_levelHealthChance = LVL1_HEALTH_CHANCE + (m_level - 1) * LVL_HEALTH_CHANCE_ADD;
    }

    #region Game Flow

    /// <summary>
    /// Plays the current level; also used to restart it and to go on to the next one.
    /// </summary>
    public void OnReplay()
    {
        Time.timeScale = 1;
        m_sceneLoader.LoadScene(Tags.GAMEPLAY_SCENE);
    }

    public void OnPlayerShotMonster(int score)
    {
        m_score += score;
        RaiseEvent(GameDataChangedEvent);
    }

    /// <summary>
    /// Raises the data change for every amount, 0 too, so a reward that paid nothing is reported.
    /// </summary>
    public void OnPlayerPickedCollectable(CollectableType type, double amount)
    {
        if (type == CollectableType.Health)
        {
            m_health += (int)amount;
        }
        RaiseEvent(GameDataChangedEvent);
    }

    public void OnPlayerDied()
    {
        m_health--;
        RaiseEvent(GameDataChangedEvent);
        RaiseEvent(GameStoppedEvent);

        ProcessDeadState(DEAD_STATE_DELAY);
    }

    /// <summary>
    /// After the delay the level restarts while lives are left; otherwise the Game Over panel opens.
    /// </summary>
    public void ProcessDeadState(float delay)
    {
        StartCoroutine(DeadState(delay));
    }

    private IEnumerator DeadState(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (m_health > 0)
        {
            OnReplay();
        }
        else if (m_gameOverPanel != null)
        {
            m_gameOverPanel.SetActive(true);
        }
    }

    public void OnPauseGame()
    {
        Time.timeScale = 0;
        if (m_pausePanel != null)
        {
            m_pausePanel.SetActive(true);
        }
    }

    public void OnResumeGame()
    {
        if (m_pausePanel != null)
        {
            m_pausePanel.SetActive(false);
        }
        Time.timeScale = 1;
    }

    public void OnLevelDone()
    {
        m_level++;
        SetLevelProps();
        RaiseEvent(GameDataChangedEvent);

        EASGamePlayServices.Instance.LogLevelsLeaderboard(m_level);
        EASGamePlayServices.Instance.LogScoreLeaderboard(m_score);

        RaiseEvent(GameStoppedEvent);
        if (m_levelDonePanel != null)
        {
            m_levelDonePanel.SetActive(true);
        }
    }

    /// <summary>
    /// Leaving for the menu ends this game: the next Play starts a new one.
    /// </summary>
    public void OnBackToMainMenu()
    {
        Time.timeScale = 1;
        m_score = 0;
        m_health = START_HEALTH;
        m_level = 1;
        SetLevelProps();
        m_sceneLoader.LoadScene(Tags.MAINMENU_SCENE);
    }

    #endregion

    #region Save and Load

    private string SavedGamePath
    {
        get { return Application.persistentDataPath + Tags.GAMESTATS_FILENAME; }
    }

    /// <summary>
    /// Plain text, one key=value line for each of score, health and level.
    /// </summary>
    public void SaveGame()
    {
        File.WriteAllLines(SavedGamePath, new string[] {
            Tags.SCORE_SERIALIZABLE_KEY + "=" + m_score,
            Tags.HEALTH_SERIALIZABLE_KEY + "=" + m_health,
            Tags.LEVEL_SERIALIZABLE_KEY + "=" + m_level
        });
        RaiseEvent(OnGameSaved);
    }

    public bool IsSavedGameAvailable()
    {
        return File.Exists(SavedGamePath);
    }

    public void LoadGame(bool startLevel)
    {
        Dictionary<string, int> stats = new Dictionary<string, int>();
        foreach (string line in File.ReadAllLines(SavedGamePath))
        {
            string[] keyValue = line.Split('=');
            stats[keyValue[0]] = int.Parse(keyValue[1]);
        }

        m_score = stats[Tags.SCORE_SERIALIZABLE_KEY];
        m_health = stats[Tags.HEALTH_SERIALIZABLE_KEY];
        m_level = stats[Tags.LEVEL_SERIALIZABLE_KEY];
        SetLevelProps();
        RaiseEvent(GameDataChangedEvent);

        if (startLevel)
        {
            OnReplay();
        }
    }

    public void LoadGameFromPauseMenu()
    {
        LoadGame(true);
    }

    #endregion
}
