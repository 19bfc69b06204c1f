/*
 * Checks the start of the game and the main menu by starting the host, sometimes several times
 * over one data folder, and clicking menu buttons by name. Starting with an account signs in as
 * that account; without one the sign-in fails, which drives the achievement counts, the refusals
 * and the warning popup. What one start records is seen by the next start in the same test.
 */
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The start and the main menu.
/// </summary>
public class MenuTests : GameTest
{
    private const string PLAY_10 = "YOUR_ACHIEVEMENT_PLAY_10_GAMES_ID";
    private const string PLAY_100 = "YOUR_ACHIEVEMENT_PLAY_100_GAMES_ID";
    private const string PLAY_1000 = "YOUR_ACHIEVEMENT_PLAY_1000_GAMES_ID";

    private static MainMenuController Menu
    {
        get { return Object.FindObjectsOfType<MainMenuController>()[0]; }
    }

    [Fact]
    public void StartBringsUpPersistentManagersOnceAndMenuMusic()
    {
        Start();
        // GameManager and SceneLoader share one object; going to a level and back must leave one
        // copy of each persistent manager.
        Assert.Same(Game.gameObject, Game.GetComponent<SceneLoader>().gameObject);
        Assert.NotNull(AdmobManager.Instance.RewardVideoManager);
        Assert.NotNull(AdmobManager.Instance.BannerManager);
        Assert.NotNull(AdmobManager.Instance.InterstitialManager);
        Assert.Contains("EASGamePlayServices: Login user into playservices", Log);
        Assert.True(Menu.GetComponent<AudioSource>().isPlaying);

        Play();
        Run("click Pause Btn", "click Main Menu", "wait 3.5");
        Assert.Equal(Tags.MAINMENU_SCENE, SceneManager.GetActiveScene().name);
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.Single(Object.FindObjectsOfType<AdmobManager>());
        Assert.Single(Object.FindObjectsOfType<EASGamePlayServices>());
        Assert.Single(Object.FindObjectsOfType<AdmobBannerManager>());
    }

    [Fact]
    public void PlayShowsLoadingScreenAndBannerThenStartsTheLevel()
    {
        Start();
        // Half a second after Play the banner is at the bottom and the loading text's alpha is
        // still changing, as the check 0.3 s later shows.
        Run("click Play", "wait 0.5");
        Assert.Contains("Ad: banner unknown shown at the Bottom", Log);
        UnityEngine.UI.Text loading = Find("Loading Screen(Clone)").GetComponentInChildren<UnityEngine.UI.Text>();
        float alpha = loading.color.a;
        Run("wait 0.3");
        Assert.NotEqual(alpha, loading.color.a);

        // By 3.4 s the gameplay scene is active, the loading screen is gone and the player runs at
        // 8.
        Run("wait 2.6");
        Assert.Equal(Tags.GAMEPLAY_SCENE, SceneManager.GetActiveScene().name);
        Assert.Null(Find("Loading Screen(Clone)"));
        Assert.True(ButtonOf(Tags.JUMP_BUTTON_OBJ).interactable);
        Assert.True(ButtonOf(Tags.SHOOT_BUTTON_OBJ).interactable);
        Assert.Equal(8f, Player.GetComponent<Rigidbody>().velocity.x);
        Assert.True(Find(Tags.BACKGROUND_GAME_OBJ).GetComponent<BGScroller>().m_canScroll);
    }

    [Fact]
    public void SoundButtonFlipsSoundAndBothControllersFollow()
    {
        Start();
        // The text names what the next click does: with sound off it reads SOUND ON, and the pause
        // menu's button follows the same rule.
        Run("click Sound");
        Assert.False(Game.m_soundOn);
        Assert.Equal("SOUND ON", TextOf("Sound"));
        Assert.False(Menu.GetComponent<AudioSource>().isPlaying);
        Run("click Sound");
        Assert.Equal("SOUND OFF", TextOf("Sound"));
        Assert.True(Menu.GetComponent<AudioSource>().isPlaying);

        Play();
        AudioSource music = Find(Tags.GAMEPLAY_CONTROLLER_OBJ).GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Run("click Pause Btn", "click Sound");
        Assert.False(music.isPlaying);
        Assert.Equal("SOUND ON", TextOf("Sound"));
    }

    [Fact]
    public void OptionsPanelShowsAndHidesThroughTheCanvasAnimator()
    {
        Start();
        Animator canvas = Find("Canvas").GetComponent<Animator>();
        Run("click Options");
        Assert.True(canvas.GetBool("changeButtonsToOptPanel"));
        Run("click Back");
        Assert.False(canvas.GetBool("changeButtonsToOptPanel"));
    }

    [Fact]
    public void ShadowsButtonTogglesShadowsAndItsText()
    {
        Start();
        // Shadows start at All with the text SHADOWS ON; each click switches between Disable and
        // All.
        Assert.Equal("SHADOWS ON", TextOf("Shadows"));
        Run("click Shadows");
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
        Assert.Equal("SHADOWS OFF", TextOf("Shadows"));
        Run("click Shadows");
        Assert.Equal(ShadowQuality.All, QualitySettings.shadows);
        Assert.Equal("SHADOWS ON", TextOf("Shadows"));
    }

    [Fact]
    public void QualityButtonSetsTheLevelOfItsNameAndAnotherNameChangesNothing()
    {
        Start();
        // Low is entry 1 of the quality names (Very Low is 0), so clicking Low sets level 1.
        Run("click Low");
        Assert.Equal(1, QualitySettings.GetQualityLevel());

        // The handler reads the selected object; with Play selected, which names no quality level,
        // the level stays at 1.
        EventSystem.current.SetSelectedGameObject(Find("Play"));
        Menu.OnGraphicsQualityButtonClick();
        Assert.Equal(1, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void SignInCountsAPlayedGamePerAccountRevealsTheNextTierAndFailureShowsTheWarningPopup()
    {
        // Ten starts as ann count ten games: the 10-game achievement unlocks, the 100-game one is
        // revealed at 10 steps and the 1000-game one stays hidden.
        for (int run = 0; run < 10; run++)
        {
            Start("ann");
        }
        Assert.True(EASGamePlayServices.Instance.IsAchievementUnlocked(PLAY_10));
        Assert.True(EASGamePlayServices.Instance.IsAchievementRevealed(PLAY_100));
        Assert.Equal(10, PlayGamesPlatform.Instance.GetAchievement(PLAY_100).CurrentSteps);
        Assert.False(EASGamePlayServices.Instance.IsAchievementRevealed(PLAY_1000));
        Assert.Null(Find("Warning Popup"));

        // bob's count is his own: 1, not ann's 10.
        Start("bob");
        Assert.Equal(1, PlayGamesPlatform.Instance.GetAchievement(PLAY_10).CurrentSteps);

        Start();
        Assert.NotNull(Find("Warning Popup"));
        Run("click Close");
        Assert.Null(Find("Warning Popup"));
    }

    [Fact]
    public void LoginWarningShowsOnTheFirstAndEighthFailureAndTheCountSurvivesARun()
    {
        // The first failed start shows the popup and the second does not; calls for failures 3 to
        // 7 show nothing and the eighth shows it, so the count carries from the first run into the
        // second.
        Start();
        Run("click Close");
        Start();
        Assert.Null(Find("Warning Popup"));
        for (int failure = 3; failure <= 7; failure++)
        {
            Menu.OnGameServicesLoginFailed();
        }
        Assert.Null(Find("Warning Popup"));
        Menu.OnGameServicesLoginFailed();
        Assert.NotNull(Find("Warning Popup"));
    }

    [Fact]
    public void LeaderboardsAndAchievementsShowOnlyWhenSignedIn()
    {
        Start();
        // Without a sign-in both buttons log a refusal; as ann they show the leaderboard at score
        // 0 and the 10-game achievement at 1 of 10.
        Run("click Leaderboards", "click Achievements");
        Assert.Contains("EASGamePlayServices: ShowLeaderboards: Cannot show leaderboard: not authenticated", Log);
        Assert.Contains("EASGamePlayServices: Cannot show Achievements, not logged in", Log);

        Start("ann");
        Run("click Leaderboards", "click Achievements");
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_SCORE_ID: ann 0", Log);
        Assert.Contains("Achievement " + PLAY_10 + ": 1/10", Log);
    }

    [Fact]
    public void MenuLoadIsDisabledWithoutASaveAndRestoresTheSavedGame()
    {
        Start();
        Assert.False(ButtonOf("Load").interactable);
        Play();
        // The kill sets the score to 100 before Save; back in the menu the score is 0 and Load is
        // enabled, and Load restores 100 from state.game.
        Run("press Fire1", "wait 0.1", "touch PlayerBullet Monster", "click Pause Btn", "click Save", "click Pause Btn", "click Main Menu", "wait 3.5");
        Assert.Equal(0, Game.m_score);
        Assert.True(ButtonOf("Load").interactable);

        Run("click Load", "wait 3.5");
        Assert.Equal(Tags.GAMEPLAY_SCENE, SceneManager.GetActiveScene().name);
        Assert.Equal(100, Game.m_score);
        Assert.Equal("100", TextOf(Tags.SCORE_TEXT_OBJ));
        Assert.Equal("score=100\nhealth=3\nlevel=1\n", File.ReadAllText(Path.Combine(DataPath, "state.game")));
    }
}
