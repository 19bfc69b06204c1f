/*
 * Drives the gameplay scene through the host: each test starts a fresh game, enters a level with
 * Play, then sends press, wait, touch, click and send commands and checks objects, GameManager
 * fields and log lines. Wait commands take seconds of game time, and touch commands name two
 * objects whose contact the test expects to take effect. The helpers count tagged colliders and
 * move a monster to a set distance from the player, so range checks do not depend on where the
 * level placed it.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The gameplay scene.
/// </summary>
public class GameplayTests : GameTest
{
    /// <summary>
    /// Counts the colliders from FindObjectsOfType whose tag matches; tests compare it before and
    /// after a command to see pooled objects appear or go.
    /// </summary>
    private static int Active(string tag)
    {
        int count = 0;
        foreach (Collider collider in Object.FindObjectsOfType<Collider>())
        {
            count += collider.tag == tag ? 1 : 0;
        }
        return count;
    }

    /// <summary>
    /// Places a monster this far ahead of the player.
    /// </summary>
    private static Monster MonsterAhead(float distance)
    {
        // Takes the first monster found, whichever it is, and moves it distance units along x from
        // the player, keeping the player's y and z.
        Monster monster = Object.FindObjectsOfType<Monster>()[0];
        monster.transform.position = Player.transform.position + new Vector3(distance, 0f, 0f);
        return monster;
    }

    [Fact]
    public void LevelIsGeneratedFromAPoolThatIsReusedUntilTheSpaceshipIsPlaced()
    {
        Start();
        Play();
        Transform platforms = Find("Platforms").transform;
        // The pool holds 100 platforms, 6 units apart from x 0, so child i starts at 6 times i: 0,
        // 6 and so on up to 30 for the six checked.
        Assert.Equal(100, platforms.childCount);
        for (int i = 0; i < 6; i++)
        {
            // Compared through ToString, so positions need only agree at the precision that
            // formatting keeps.
            Assert.Equal(new Vector3(6f * i, 0f, 0f).ToString(), platforms.GetChild(i).position.ToString());
        }
        Assert.True(Active(Tags.MONSTER_TAG) > 0);
        Assert.True(Active(Tags.HEALTH_TAG) > 0);

        // A platform the collector touches is switched off, not destroyed; the next MorePlatforms
        // touch turns that same child back on past child 99 and moves the trigger to x 220.
        Run("touch Collector Platform");
        Assert.False(platforms.GetChild(0).gameObject.activeSelf);
        Run("touch Player MorePlatforms");
        Assert.True(platforms.GetChild(0).gameObject.activeSelf);
        Assert.True(platforms.GetChild(0).position.x > platforms.GetChild(99).position.x);
        Assert.Equal(220f, Find("MorePlatforms").transform.position.x);

        // After two MorePlatforms touches there is still no spaceship and the third places exactly
        // one; the spaceship test repeats these steps.
        Run("touch Player MorePlatforms", "touch Collector Platform");
        Assert.Equal(0, Active(Tags.SPACESHIP_TAG));
        Run("touch Player MorePlatforms");
        Assert.Equal(1, Active(Tags.SPACESHIP_TAG));

        int monsters = Active(Tags.MONSTER_TAG);
        Run("touch Collector Monster");
        Assert.Equal(monsters - 1, Active(Tags.MONSTER_TAG));
    }

    [Fact]
    public void PlayerRunsJumpsOnceMoreInTheAirLandsSmokesAndSteps()
    {
        Start();
        Play();
        Rigidbody body = Player.GetComponent<Rigidbody>();
        // Each press is followed by a short wait so frames run before velocity is read; y is
        // compared to three decimal places.
        Run("press Jump", "wait 0.04");
        Assert.Contains("Animator Player: trigger jump", Log);
        Assert.Equal(10f, body.velocity.y, 3);

        // After two more presses the test expects a vertical speed of 20 but still one jump
        // trigger in the whole log.
        Run("wait 2", "press Jump", "wait 0.04", "press Jump", "wait 0.04");
        Assert.Equal(20f, body.velocity.y, 3);
        Assert.Equal(1, Count("trigger jump"));

        Run("touch Player Platform", "touch Foot Platform", "send Player FootSound");
        Assert.Contains("Animator Player: trigger landed", Log);
        Assert.NotNull(Find("Smoke(Clone)"));
        Assert.True(Count("Sound: step plays on Player") + Count("Sound: metal step plays on Player") == 1);
    }

    [Fact]
    public void ShootingFiresThreeShotsASeriesThenReloads()
    {
        Start();
        Play();
        Run("press Fire1", "wait 0.04");
        Assert.Equal(1, Active(Tags.PLAYER_BULLET_TAG));
        // On a touch screen a tap on the button is also Fire1 in that frame: one shot.
        Run("press Fire1", "wait 0.02", "click Shoot Btn");
        Assert.Equal(2, Active(Tags.PLAYER_BULLET_TAG));
        // The third shot of the series turns the shoot button off, and Fire1 in that state adds no
        // bullet until the 2 s wait brings the button back.
        Run("click Shoot Btn");
        Assert.Equal(3, Active(Tags.PLAYER_BULLET_TAG));
        Assert.False(ButtonOf(Tags.SHOOT_BUTTON_OBJ).interactable);
        Run("press Fire1", "wait 0.04");
        Assert.Equal(3, Active(Tags.PLAYER_BULLET_TAG));

        Run("wait 2");
        Assert.True(ButtonOf(Tags.SHOOT_BUTTON_OBJ).interactable);
        Run("click Shoot Btn");
        Assert.Equal(4, Active(Tags.PLAYER_BULLET_TAG));
    }

    [Fact]
    public void MonsterInRangeThreatensAndShootsAndDiesToAPlayerBullet()
    {
        Start();
        Play();
        Monster monster = MonsterAhead(10f);
        float x = monster.transform.position.x;
        // At 10 units the monster is in range: within 1.1 s it plays threaten and has moved, and
        // 1.5 s later it has a second child.
        Run("wait 1.1");
        Assert.True(monster.GetComponent<Animation>().IsPlaying("threaten"));
        Assert.NotEqual(x, monster.transform.position.x);
        Assert.Equal(1, monster.transform.childCount);
        Run("wait 1.5");
        Assert.Equal(2, monster.transform.childCount);

        Run("press Fire1", "wait 0.04", "touch PlayerBullet Monster");
        Assert.Equal(100, Game.m_score);
        Assert.NotNull(Find("Death Effect(Clone)"));
        Assert.Contains(Log, line => line.StartsWith("Sound: monster death plays at"));
    }

    [Fact]
    public void MonsterOutOfRangeIdlesWithoutShootingAndIsRemovedWhenFallingOrTouched()
    {
        Start();
        Play();
        Monster monster = MonsterAhead(10f);
        Run("wait 0.1");
        // After one short frame the monster is moved 100 units further, out of range, so it must
        // go back to idle and add no child.
        monster.transform.position = monster.transform.position + new Vector3(100f, 0f, 0f);
        Run("wait 2");
        Assert.True(monster.GetComponent<Animation>().IsPlaying("idle"));
        Assert.Equal(0, monster.transform.childCount);

        // At a height of -6.5 the monster is gone one 0.02 s frame later, which Unity's Object
        // bool conversion reports as false.
        monster.transform.position = new Vector3(monster.transform.position.x, -6.5f, 0f);
        Run("wait 0.02");
        Assert.False(monster);

        Monster toucher = MonsterAhead(1f);
        Run("touch Player Monster");
        // Touching the player removes the monster and costs one of the 3 starting lives.
        Assert.False(toucher);
        Assert.Equal(2, Game.m_health);
    }

    [Fact]
    public void BulletKeepsItsHeightAndIsRemovedOnHitOrAfterItsLifetime()
    {
        Start();
        Play();
        // Fire and Jump in the same frame: the bullet keeps the height it was fired at while the
        // player rises above 0.7.
        Run("press Fire1", "press Jump", "wait 0.1");
        GameObject bullet = Find("Player Bullet(Clone)");
        float height = bullet.transform.position.y;
        Run("wait 1");
        Assert.Equal(height, bullet.transform.position.y, 3);
        Assert.True(Player.transform.position.y > 0.7f);
        // By 5.1 s after firing (0.1 + 1 + 4) the bullet's lifetime has run out.
        Run("wait 4");
        Assert.False(bullet);

        Run("press Fire1", "wait 0.04", "touch PlayerBullet Player");
        Assert.Equal(0, Active(Tags.PLAYER_BULLET_TAG));
    }

    [Fact]
    public void HealthPickupAddsALifeWithASoundAndIsRemoved()
    {
        Start();
        Play();
        int pickups = Active(Tags.HEALTH_TAG);
        Run("touch Player Health");
        Assert.Equal(4, Game.m_health);
        Assert.Equal(pickups - 1, Active(Tags.HEALTH_TAG));
        Assert.Contains(Log, line => line.StartsWith("Sound: pickup plays at"));
    }

    [Fact]
    public void DeathCostsALifeStopsTheGameAndRestartsTheLevel()
    {
        Start();
        Play();
        // Falling out of bounds costs a life (3 to 2), removes the player and the jump button and
        // stops the background; 5.5 s later the level has restarted near its start.
        Run("touch Player Bounds");
        Assert.Equal(2, Game.m_health);
        Assert.Null(Player);
        Assert.Null(Find(Tags.JUMP_BUTTON_OBJ));
        Assert.False(Find(Tags.BACKGROUND_GAME_OBJ).GetComponent<BGScroller>().m_canScroll);

        Run("wait 5.5");
        Assert.True(Player.transform.position.x < 10f);
        Assert.Equal("2", TextOf(Tags.HEALTH_TEXT_OBJ));
    }

    [Fact]
    public void LastLifeLostToAMonsterBulletOpensGameOver()
    {
        Start();
        Play();
        // Health is set straight to 1 so one hit ends the game; the panel then offers no reward
        // dialog and Home reads MAIN MENU.
        Game.m_health = 1;
        MonsterAhead(10f);
        Run("wait 1.1", "touch Player MonsterBullet", "wait 2.1");
        Assert.NotNull(Find(Tags.GAMEOVER_PANEL_OBJ));
        Assert.Null(Find("Reward Dialog"));
        Assert.Equal("MAIN MENU", TextOf("Home"));
    }

    [Fact]
    public void GameOverRewardGivesLivesAndResumesTheLevel()
    {
        Start();
        Play();
        Game.m_health = 1;
        // Earn Rewards then OK pays the reward of 3 set by Start, so health goes from 0 to 3 and
        // Home, now RESUME, reloads the level.
        Run("touch Player Bounds", "wait 2.1", "click Earn Rewards", "click OK", "wait 1");
        Assert.Equal("YOU EARNED 3 EXTRA LIVES", TextOf("Message"));
        Assert.Equal("RESUME", TextOf("Home"));
        Run("click Home", "wait 3.5");
        Assert.Equal(3, Game.m_health);
        Assert.NotNull(Player);
        Assert.True(ButtonOf(Tags.JUMP_BUTTON_OBJ).interactable);
    }

    /// <summary>
    /// The ad SDK reports rewards on its own thread while the main thread drains the queue.
    /// </summary>
    [Fact]
    public void RewardsFromTheAdThreadAllArriveThroughTheMainThreadQueue()
    {
        Start();
        Play();
        // The first reward handler found gets 300000 rewards of 1 from a second thread while the
        // main thread keeps running frames; health must end at 3 + 300000 = 300003, so no reward
        // may be lost.
        AdmobRewardVideoResultHanler handler = Object.FindObjectsOfType<AdmobRewardVideoResultHanler>()[0];
        Thread adThread = new Thread(() =>
        {
            for (int i = 0; i < 300000; i++)
            {
                handler.UpdateEarnedHealth(1);
            }
        });
        adThread.Start();
        while (adThread.IsAlive)
        {
            Run("wait 0.02");
        }
        // One more frame after the thread ends lets its last queued rewards arrive.
        Run("wait 0.04");
        Assert.Equal(300003, Game.m_health);
    }

    [Theory]
    [InlineData(false, 3)]
    [InlineData(true, 0)]
    public void RewardThatPaysNothingSaysSorry(bool hasAds, double reward)
    {
        // Both cases pay nothing: no ads, or ads with a reward of 0; Cancel closes the dialog and
        // OK leads to the sorry message with health left at 0.
        Start(null, hasAds, reward);
        Play();
        Game.m_health = 1;
        Run("touch Player Bounds", "wait 2.1", "click Earn Rewards", "click Cancel");
        Assert.Null(Find("Reward Dialog"));
        Run("click Earn Rewards", "click OK", "wait 1");
        Assert.Equal("SORRY, NOTHING EARNED. TRY AGAIN!", TextOf("Message"));
        Assert.Equal(0, Game.m_health);
    }

    [Fact]
    public void GameOverWithoutLivesShowsTheInterstitialAndTheNextPlayIsANewGame()
    {
        Start();
        Play();
        // The kill sets the score to 100 first, so the checks after the next Play show a new game
        // at 0 points and 3 lives.
        Run("press Fire1", "wait 0.04", "touch PlayerBullet Monster");
        Game.m_health = 1;
        Run("touch Player Bounds", "wait 2.1", "click Home", "wait 3.5");
        Assert.Contains("Ad: interstitial unknown shown", Log);
        Assert.Equal(Tags.MAINMENU_SCENE, SceneManager.GetActiveScene().name);
        Play();
        Assert.Equal("0", TextOf(Tags.SCORE_TEXT_OBJ));
        Assert.Equal("3", TextOf(Tags.HEALTH_TEXT_OBJ));
    }

    [Fact]
    public void PauseStopsTimeAndSaveResumesWithLoadEnabled()
    {
        Start();
        Play();
        // With timeScale at 0 a second of waiting leaves the player in place; Load stays off
        // because nothing has been saved in this data folder yet.
        Run("click Pause Btn");
        float x = Player.transform.position.x;
        Run("wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(x, Player.transform.position.x);
        Assert.Null(Find(Tags.SHOOT_BUTTON_OBJ));
        Assert.False(ButtonOf("Load").interactable);

        // Save also resumes the game, and afterwards the pause menu's Load is enabled.
        Run("click Save");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find(Tags.PAUSE_PANEL_OBJ));
        Assert.NotNull(Find(Tags.SHOOT_BUTTON_OBJ));
        Run("click Pause Btn");
        Assert.True(ButtonOf("Load").interactable);
        Run("click Resume", "wait 0.1");
        Assert.True(Player.transform.position.x > x);
    }

    [Fact]
    public void PauseMenuLoadAndReplayRestartTheLevel()
    {
        Start();
        Play();
        // The save is taken at score 0 before the kill, so Load brings back 0 points and a player
        // near the start.
        Run("click Pause Btn", "click Save", "press Fire1", "wait 0.04", "touch PlayerBullet Monster");
        Run("click Pause Btn", "click Load", "wait 3.5");
        Assert.Equal(0, Game.m_score);
        Assert.True(Player.transform.position.x < 10f);

        Run("wait 2", "click Pause Btn", "click Replay", "wait 3.5");
        Assert.Null(Find(Tags.PAUSE_PANEL_OBJ));
        Assert.True(Player.transform.position.x < 10f);
    }

    [Fact]
    public void SpaceshipEndsTheLevelAndTheNextOneRunsFaster()
    {
        Start("ann");
        Play();
        Run("touch Player MorePlatforms", "touch Player MorePlatforms", "touch Collector Platform", "touch Player MorePlatforms");
        Run("touch Player Spaceship");
        Assert.NotNull(Find(Tags.LEVEL_DONE_PANEL_OBJ));
        // The spaceship moves the game to level 2 with a monster chance of 0.3, and two
        // leaderboard updates are expected for the signed-in account.
        Assert.Equal(2, Game.m_level);
        Assert.Equal(0.3f, Game.LevelProps.m_levelMonsterChance, 3);
        Assert.Equal(2, Count("Leaderboard update success: True"));

        Run("click Next Level", "wait 3.5");
        Assert.Equal("2", TextOf(Tags.LEVEL_TEXT_OBJ));
        Assert.Equal(9f, Player.GetComponent<Rigidbody>().velocity.x);
    }

    [Fact]
    public void LevelPropsGrowHarderWithinCapsAndSpeedStopsAtFourteen()
    {
        Start();
        // Level 2 gives a health chance of 0.09; level 9 gives 0.08 and a monster chance of 0.4,
        // against 0.3 at level 2.
        Game.m_level = 2;
        Game.SaveGame();
        Game.LoadGame(false);
        Assert.Equal(0.09f, Game.LevelProps.m_levelHealthChance, 3);

        Game.m_level = 9;
        Game.SaveGame();
        Game.LoadGame(true);
        Run("wait 3.5");
        Assert.Equal(0.4f, Game.LevelProps.m_levelMonsterChance, 3);
        Assert.Equal(0.08f, Game.LevelProps.m_levelHealthChance, 3);
        // Speed is 8 at level 1 and 9 at level 2; one unit per level would give 16 at level 9, so
        // the expected 14 is the cap.
        Assert.Equal(14f, Player.GetComponent<Rigidbody>().velocity.x);
    }

    [Fact]
    public void HudFollowsScoreAndHealthChanges()
    {
        Start();
        Play();
        Assert.Equal("3", TextOf(Tags.HEALTH_TEXT_OBJ));
        Run("press Fire1", "wait 0.04", "touch PlayerBullet Monster", "touch Player Health");
        Assert.Equal("100", TextOf(Tags.SCORE_TEXT_OBJ));
        Assert.Equal("4", TextOf(Tags.HEALTH_TEXT_OBJ));
        Assert.Equal("1", TextOf(Tags.LEVEL_TEXT_OBJ));
    }

    [Fact]
    public void SceneryFollowsScrollsRotatesAnimatesAndCleansUp()
    {
        Start();
        Quaternion planet = Find("Planet").transform.rotation;
        Run("wait 1");
        Assert.NotEqual(planet.y, Find("Planet").transform.rotation.y);
        Assert.Contains(Log, line => line == "Animator Character: trigger kick" || line == "Animator Character: trigger punch");

        Play();
        Assert.True(Find("Level Start Sound").GetComponent<AudioSource>().isPlaying);
        Run("wait 5");
        Transform camera = Find("Main Camera").transform;
        // After 5 s the camera sits at height 5, 5 to 10 units behind the player on x.
        Assert.Equal(5f, camera.position.y, 3);
        Assert.InRange(camera.position.x, Player.transform.position.x - 10f, Player.transform.position.x - 5f);
        GameObject background = Find(Tags.BACKGROUND_GAME_OBJ);
        Assert.True(background.GetComponent<MeshRenderer>().material.mainTextureOffset.x > 0f);
        // The background's x scale is the screen's aspect ratio, 1920 / 1080 with the stub's fixed
        // screen, by 0.1 by 1.
        Assert.Equal(new Vector3(1920f / 1080f, 0.1f, 1f).ToString(), background.transform.localScale.ToString());

        // The death effect and the landing smoke are both gone 1.6 s later.
        Run("touch Foot Platform", "press Fire1", "wait 0.04", "touch PlayerBullet Monster", "wait 1.6");
        Assert.Null(Find("Death Effect(Clone)"));
        Assert.Null(Find("Smoke(Clone)"));
    }
}
