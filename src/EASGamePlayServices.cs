/*
 * Signs the player into Google Play Games once at startup and wraps the leaderboard and
 * achievement calls. A single persistent Instance configures and activates the platform in Start,
 * then authenticates. A successful sign-in increments three game-count achievements, and their
 * callbacks reveal the next tier once the previous one is unlocked. A failed sign-in invokes the
 * callback set through SetLoginFailCallback, if there is one. The reporting, query and UI methods
 * check that the local user is authenticated and otherwise skip the platform call.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class EASGamePlayServices : MonoBehaviour {

    public static EASGamePlayServices Instance = null;

    #region Login Fail callback, to start anonymous game session

    /// <summary>
    /// Set through SetLoginFailCallback; if it is still null when authentication fails, the failure
    /// is only logged.
    /// </summary>
    private System.Action m_loginFailCallback;

    #endregion

    #region Initilize

    private void Awake()
    {
        // The first instance is kept across scene loads, and duplicates destroy their GameObject,
        // so only one sign-in runs.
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

    void Start()
    {
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config =
            new GooglePlayGames.BasicApi.PlayGamesClientConfiguration
            .Builder().Build();

        // Configuration and activation must come before LogIn, which reads
        // PlayGamesPlatform.Instance and its local user.
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);

        GooglePlayGames.PlayGamesPlatform.Activate();
        LogIn();
    }

    #endregion

    private void LogIn()
    {
        // An already authenticated user skips Authenticate, so SignInCallback and the game-started
        // increments do not run again.
        if( !GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated )
        {
            Debug.Log("EASGamePlayServices: Login user into playservices");
            GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
            
        }
        else
        {
            Debug.Log("EASGamePlayServices: User already authenticated");
        }
    }
	public void SetLoginFailCallback(System.Action callback)
	{
        m_loginFailCallback = callback;
	}
    private static void LogOut()
    {
        Debug.Log("EASGamePlayServices: Logout user from the playservices");
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
    }

    /// <summary>
    /// The platform calls this when authentication finishes. Success counts one more game started,
    /// and failure hands control to the fail callback.
    /// </summary>
    public void SignInCallback(bool success)
    {
        if (success)
        {
            Debug.Log("EASGamePlayServices:  Signed in as " + Social.localUser.userName);
            ReportGameStartedAchievement();
        }
        else
        {
            Debug.LogWarning("EASGamePlayServices:  Sign-in failed...  " + Social.localUser.userName + " jup.");

            if ( m_loginFailCallback != null )
                m_loginFailCallback.Invoke();
        }
    }

    #region Achievements
    private void ReportGameStartedAchievement()
    {
        // Each call adds 1 to its own achievement. The third call passes no callback, so nothing
        // is revealed after it.
        ReportAchievementIncrement("YOUR_ACHIEVEMENT_PLAY_10_GAMES_ID", 1, OnAReport10Games);
        ReportAchievementIncrement("YOUR_ACHIEVEMENT_PLAY_100_GAMES_ID", 1, OnAReport100Games);
        ReportAchievementIncrement("YOUR_ACHIEVEMENT_PLAY_1000_GAMES_ID", 1, null);
    }

    private void OnAReport10Games(bool success)
    {
        // The reveal happens only when the increment succeeded and the platform reports this
        // achievement unlocked; IsAchievementUnlocked returns false when the user is signed out.
        if (success && IsAchievementUnlocked("YOUR_ACHIEVEMENT_PLAY_10_GAMES_ID"))
        {
            RevealAchievement("YOUR_ACHIEVEMENT_PLAY_100_GAMES_ID");
        }
    }

    private void OnAReport100Games(bool success)
    {
        if (success && IsAchievementUnlocked("YOUR_ACHIEVEMENT_PLAY_100_GAMES_ID"))
        {
            RevealAchievement("YOUR_ACHIEVEMENT_PLAY_1000_GAMES_ID");
        }
    }

    public void ShowLeaderboards()
    {
        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
        else
        {
            Debug.Log("EASGamePlayServices: ShowLeaderboards: Cannot show leaderboard: not authenticated");
        }
    }

    public void ShowAchievements()
    {
        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated )
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
            Debug.Log("EASGamePlayServices: Cannot show Achievements, not logged in");
        }
    }

    public void LogLevelsLeaderboard(int lvl)
    {
        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Scores are sent only when the user is signed in; otherwise the method returns
            // silently, without logging.
            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(lvl, "YOUR_LEADERBOARD_LEVEL_ID", success =>
            {
                Debug.Log("EASGamePlayServices: LogLevelsLeaderboard: Leaderboard update success: " + success);
            });
        }
    }

    public void LogScoreLeaderboard(int score)
    {
        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(score, "YOUR_LEADERBOARD_SCORE_ID", success =>
            {
                Debug.Log("EASGamePlayServices: LogScoreLeaderboard: Leaderboard update success: " + success);
            });
        }
    }

    public void ReportAchievementIncrement(string achievementID, int incrementVal, System.Action<bool> callback = null)
    {
        // When the user is signed out, the callback is never invoked, so a caller waiting on it
        // gets no answer.
        if( Social.localUser.authenticated )
        {
            Debug.Log("EASGamePlayServices: ReportAchievementIncrement: " + achievementID + " Increment: " + incrementVal);
            GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(achievementID, incrementVal, callback);
        }
    }

    /// <summary>
    /// With the default of 100.0f, a call that passes only the id reports full progress.
    /// </summary>
    public void ReportAchievementProgress(string achievementID, float progressVal = 100.0f, System.Action<bool> callback = null)
    {
        if (Social.localUser.authenticated)
        {
            Debug.Log("EASGamePlayServices: ReportAchievementProgress: " + achievementID + " Progress: " + progressVal);
            GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(achievementID, progressVal, callback);
        }
    }

    public void UnlockAchievement(string achievementID, System.Action<bool> callback = null)
    {
        if (Social.localUser.authenticated)
        {
            Debug.Log("EASGamePlayServices: UnlockAchievement: " + achievementID);
            GooglePlayGames.PlayGamesPlatform.Instance.UnlockAchievement(achievementID, callback);
        }
    }

	public bool IsAchievementRevealed(string achievementID)
	{
        // Starts as false, so a signed-out user reads as not revealed instead of reaching
        // GetAchievement.
        bool _revealed = false;
        if (Social.localUser.authenticated)
        {
            GooglePlayGames.BasicApi.Achievement gameAchievement = GooglePlayGames.PlayGamesPlatform.Instance.GetAchievement(achievementID);
            _revealed = gameAchievement.IsRevealed;
        }
		return _revealed;
	}

    public bool IsAchievementUnlocked(string achievementID)
    {
        bool _unlocked = false;
        if (Social.localUser.authenticated)
        {
            GooglePlayGames.BasicApi.Achievement gameAchievement = GooglePlayGames.PlayGamesPlatform.Instance.GetAchievement(achievementID);
            _unlocked = gameAchievement.IsUnlocked;
        }
        return _unlocked;
    }

    public void RevealAchievement(string achievementID, System.Action<bool> callback = null)
	{
        // This is logged before the authentication check, so a reveal request appears in the log
        // even when it is skipped.
        Debug.Log("EASGamePlayServices: RevealAchievement: " + achievementID);
		if( Social.localUser.authenticated )
		{
			GooglePlayGames.PlayGamesPlatform.Instance.RevealAchievement(achievementID, callback);
		}
    }
    #endregion
}
