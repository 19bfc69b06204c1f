/*
 * Builds the game's prefabs and its two scenes in code. Register runs once for each Start: it
 * makes the prefab assets, keeps them in static fields, and registers BuildMainMenu and
 * BuildGameplay with the engine by scene name. Each builder runs when its scene loads and creates
 * fresh objects each time, but always takes the same prefab objects from those static fields, so
 * Register must run before either scene loads. The builders fill serialized fields through Set, by
 * reflection, and hook controller methods to the button listeners. Create, Asset, Trigger, Label
 * and AddButton are the small helpers that all object building goes through.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes from its own classes, as Unity's scene files would: objects,
/// serialized fields, button listeners and the prefabs they use. Art and sound are blank
/// placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The platform prefab's layer and the player's ground mask both come from this value (1
    /// &lt;&lt; 8 = 256), so the two must stay the same for the mask to pick out platforms.
    /// </summary>
    private const int GROUND_LAYER = 8;

    /// <summary>
    /// Set by Register and read by the scene builders; they are not rebuilt on a scene load, so
    /// every gameplay load shares these same prefab objects.
    /// </summary>
    private static GameObject s_loadingScreen;
    private static GameObject s_platform;
    private static GameObject s_monster;
    private static GameObject s_playerBullet;
    private static GameObject s_deathEffect;
    private static GameObject s_smoke;
    private static GameObject s_health;
    private static GameObject s_spaceship;

    /// <summary>
    /// Makes the prefabs and registers both scenes with the engine.
    /// </summary>
    public static void Register()
    {
        s_loadingScreen = Asset("Loading Screen", "Untagged");
        // The label is a child of the prefab, so it is copied along with the loading screen.
        Set(s_loadingScreen.AddComponent<LoadingScreen>(), "m_loadingText", Label("Loading Text", s_loadingScreen.transform, "LOADING..."));

        s_platform = Asset("Platform", Tags.PLATFORM_TAG);
        s_platform.layer = GROUND_LAYER;
        s_platform.AddComponent<BoxCollider>().size = new Vector3(6f, 1f, 3f);

        s_playerBullet = Bullet("Player Bullet", Tags.PLAYER_BULLET_TAG);

        s_deathEffect = Asset("Death Effect", "Untagged");
        s_deathEffect.AddComponent<ParticleSystem>();
        s_deathEffect.AddComponent<ParticleEffectDestructor>();

        s_smoke = Asset("Smoke", "Untagged");
        // MainModule is a struct, but its setters write through to the particle system, so setting
        // startLifetime on this local copy still changes the prefab.
        ParticleSystem.MainModule smoke = s_smoke.AddComponent<ParticleSystem>().main;
        smoke.startLifetime = 1f;
        s_smoke.AddComponent<SmokeEffectDestructor>();

        s_monster = Asset("Monster", Tags.MONSTER_TAG);
        s_monster.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
        Monster monster = s_monster.AddComponent<Monster>();
        // Only the monster prefab refers to the monster bullet, so it needs no static field.
        monster.m_bullet = Bullet("Monster Bullet", Tags.MONSTER_BULLET_TAG).transform;
        monster.m_monsterDiedEffect = s_deathEffect;
        monster.m_deathFX = new AudioClip("monster death");

        s_health = Asset("Health", Tags.HEALTH_TAG);
        // A trigger pickup, so touching it with the player sends OnTriggerEnter to both objects
        // and not OnCollisionEnter.
        s_health.AddComponent<BoxCollider>().isTrigger = true;

        s_spaceship = Asset("Spaceship", Tags.SPACESHIP_TAG);
        s_spaceship.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 4f);

        Engine.RegisterScene(Tags.MAINMENU_SCENE, BuildMainMenu);
        Engine.RegisterScene(Tags.GAMEPLAY_SCENE, BuildGameplay);
    }

    /// <summary>
    /// GameManager and SceneLoader share one object because GameManager.Awake reads the SceneLoader
    /// with GetComponent. Every menu load builds a new Game Manager, and Awake destroys every copy
    /// after the first.
    /// </summary>
    private static void BuildMainMenu()
    {
        GameObject gameManager = Create("Game Manager", null);
        gameManager.AddComponent<GameManager>();
        Set(gameManager.AddComponent<SceneLoader>(), "m_loadingScreenPrefab", s_loadingScreen);
        Create("Admob Manager", null).AddComponent<AdmobManager>();
        Create("Game Services", null).AddComponent<EASGamePlayServices>();

        GameObject canvas = Create("Canvas", null);
        MainMenuController menu = Create("Main Menu Controller", canvas.transform).AddComponent<MainMenuController>();
        Music(menu.gameObject, "menu music");
        // The animator goes on the canvas, not on the controller's own object.
        Set(menu, "m_canvasAnimator", canvas.AddComponent<Animator>());

        AddButton("Play", canvas.transform, "PLAY", menu.PlayGame);
        // Both the menu and the pause panel give their Load button a LoadButtonDisabler.
        AddButton("Load", canvas.transform, "LOAD", menu.LoadGame).gameObject.AddComponent<LoadButtonDisabler>();
        AddSoundButton(canvas.transform, menu.ToggleSound);
        AddButton("Options", canvas.transform, "OPTIONS", menu.ShowOptionsPanel);
        AddButton("Leaderboards", canvas.transform, "LEADERBOARDS", menu.OnShowLeaderboards);
        AddButton("Achievements", canvas.transform, "ACHIEVEMENTS", menu.OnShowAchievements);

        Transform options = Create("Options Buttons", canvas.transform).transform;
        AddButton("Back", options, "BACK", menu.HideOptionsPanel);
        Button shadows = AddButton("Shadows", options, "SHADOWS", menu.OnShadowsButtonClick);
        // The Shadows button's child label is handed to the controller, so the controller can
        // change the button's text.
        Set(menu, "m_shadowsButtonText", shadows.GetComponentInChildren<Text>());
        // One button per quality level, each named after it and labelled in upper case, and all
        // calling the same handler; how many there are depends on QualitySettings.names.
        foreach (string quality in QualitySettings.names)
        {
            AddButton(quality, options, quality.ToUpper(), menu.OnGraphicsQualityButtonClick);
        }

        GameObject popup = Create("Warning Popup", canvas.transform);
        Label("Message", popup.transform, "CAN NOT SIGN IN TO GOOGLE PLAY GAMES");
        AddButton("Close", popup.transform, "CLOSE", menu.OnClickCloseWarningPopup);
        Set(menu, "m_warningPopup", popup);

        GameObject character = Create("Character", null);
        Set(character.AddComponent<RandomAnimations>(), "m_animator", character.AddComponent<Animator>());
        Create("Planet", null).AddComponent<Rotator>();
        Create("EventSystem", null).AddComponent<EventSystem>();
    }

    /// <summary>
    /// The panel objects take their names from Tags because GameManager finds them with
    /// GameObject.Find when the scene loads. That search sees only active objects, so the panels
    /// are built active and GameManager hides them.
    /// </summary>
    private static void BuildGameplay()
    {
        GameObject controllerObject = Create(Tags.GAMEPLAY_CONTROLLER_OBJ, null);
        GameplayController controller = controllerObject.AddComponent<GameplayController>();
        Set(controller, "m_backgroundMusicAudioSource", Music(controllerObject, "gameplay music"));
        Set(controller, "m_pauseButton", AddButton("Pause Btn", controllerObject.transform, "PAUSE", controller.OnPauseGame));
        // Shoot and Jump get no click listeners; the buttons are only handed to the controller.
        Set(controller, "m_shootButton", AddButton(Tags.SHOOT_BUTTON_OBJ, controllerObject.transform, "SHOOT"));
        Set(controller, "m_jumpButton", AddButton(Tags.JUMP_BUTTON_OBJ, controllerObject.transform, "JUMP"));
        // The labels have no parent and start at "0", named after Tags entries.
        Label(Tags.SCORE_TEXT_OBJ, null, "0");
        Label(Tags.HEALTH_TEXT_OBJ, null, "0");
        Label(Tags.LEVEL_TEXT_OBJ, null, "0");

        Transform pause = Create(Tags.PAUSE_PANEL_OBJ, null).transform;
        AddButton("Resume", pause, "RESUME", controller.OnResumeGame);
        AddButton("Save", pause, "SAVE", controller.OnSaveGame);
        AddButton("Load", pause, "LOAD", controller.OnLoadGame).gameObject.AddComponent<LoadButtonDisabler>();
        AddButton("Replay", pause, "REPLAY", controller.OnReplay);
        AddButton("Main Menu", pause, "MAIN MENU", controller.OnBackToMainMenu);
        AddSoundButton(pause, controller.ToggleSound);

        GameObject gameOver = Create(Tags.GAMEOVER_PANEL_OBJ, null);
        GameOverPanel gameOverPanel = gameOver.AddComponent<GameOverPanel>();
        Button home = AddButton("Home", gameOver.transform, "MAIN MENU", gameOverPanel.OnHomeButtonClick);
        Set(gameOverPanel, "m_homeButtonText", home.GetComponentInChildren<Text>());
        Set(gameOverPanel, "m_messageText", Label("Message", gameOver.transform, "GAME OVER"));
        AddButton("Earn Rewards", gameOver.transform, "EARN REWARDS", gameOverPanel.OnEarnRewardsButtonClick);
        GameObject dialog = Create("Reward Dialog", gameOver.transform);
        RewardDialogPanel rewardDialog = dialog.AddComponent<RewardDialogPanel>();
        Label("Question", dialog.transform, "WATCH A VIDEO FOR EXTRA LIVES?");
        AddButton("OK", dialog.transform, "OK", rewardDialog.OnOK);
        AddButton("Cancel", dialog.transform, "CANCEL", rewardDialog.OnCancel);
        Set(gameOverPanel, "m_rewardDialogPanel", rewardDialog);

        Transform levelDone = Create(Tags.LEVEL_DONE_PANEL_OBJ, null).transform;
        Label("Message", levelDone, "LEVEL DONE");
        // Next Level uses the same handler as Replay. GameManager.OnLevelDone has already raised
        // m_level and the level chances before this panel opens.
        AddButton("Next Level", levelDone, "NEXT LEVEL", controller.OnReplay);

        // Platforms, monsters and health pickups each get their own parent object; the spaceship
        // prefab gets none.
        LevelGeneratorPooling generator = Create(Tags.LEVELGENERATOR_GAME_OBJ, null).AddComponent<LevelGeneratorPooling>();
        Set(generator, "m_platformPrefab", s_platform.transform);
        Set(generator, "m_platformParent", Create("Platforms", null).transform);
        Set(generator, "m_monsterPrefab", s_monster.transform);
        Set(generator, "m_monsterParent", Create("Monsters", null).transform);
        Set(generator, "m_healthCollectablePrefab", s_health.transform);
        Set(generator, "m_healthCollectableParent", Create("Health Pickups", null).transform);
        Set(generator, "m_spaceShipPrefab", s_spaceship.transform);

        BuildPlayer();

        GameObject mainCamera = Create("Main Camera", null);
        mainCamera.transform.position = new Vector3(-5f, 5f, -15f);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraFollow>();
        // Parented to the camera, so it moves with it. With the camera at (-5, 5, -15) and no
        // rotation, its local offset (-20, -5, 15) puts it at (-25, 0, 0) in world space, as a
        // tall, thin trigger wall behind the view.
        GameObject collector = Create("Collector", mainCamera.transform);
        collector.transform.localPosition = new Vector3(-20f, -5f, 15f);
        Trigger(collector, new Vector3(1f, 40f, 10f));
        collector.AddComponent<Collector>();

        // Trigger returns its object, so the position can be set in the same expression; Bounds is
        // a 10000-wide floor trigger at y = -10.
        Trigger(Create("Bounds", null, Tags.BOUNDS_TAG), new Vector3(10000f, 1f, 100f)).transform.position = new Vector3(0f, -10f, 0f);
        // A wall trigger at x = 100, 100 units high and deep.
        Trigger(Create("MorePlatforms", null, Tags.MORE_PLATFORMS_TAG), new Vector3(1f, 100f, 100f)).transform.position = new Vector3(100f, 0f, 0f);

        Camera backgroundCamera = Create("BG Camera", null).AddComponent<Camera>();
        GameObject background = Create(Tags.BACKGROUND_GAME_OBJ, null);
        background.AddComponent<MeshRenderer>();
        background.AddComponent<BGScroller>();
        Set(background.AddComponent<BGScreenFitter>(), "m_BGCamera", backgroundCamera);

        Create("Reward Handler", null).AddComponent<AdmobRewardVideoResultHanler>();
        GameObject levelStartSound = Create("Level Start Sound", null);
        levelStartSound.AddComponent<OnAwakeSoundPlayer>().GetComponent<AudioSource>().clip = new AudioClip("level start");
        Create("EventSystem", null).AddComponent<EventSystem>();
    }

    /// <summary>
    /// The player faces +x and stands on the first platform; the smoke marker under its foot wakes
    /// when the run starts.
    /// </summary>
    private static void BuildPlayer()
    {
        // Standing at y = 0.5 and turned 90 degrees about y. The collider is centred 1 up with
        // height 2, so the body spans y 0.5 to 2.5 in world space.
        GameObject player = Create("Player", null, Tags.PLAYER_TAG);
        player.transform.position = new Vector3(0f, 0.5f, 0f);
        player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        BoxCollider body = player.AddComponent<BoxCollider>();
        body.center = new Vector3(0f, 1f, 0f);
        body.size = new Vector3(1f, 2f, 1f);
        player.AddComponent<Animator>();

        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        Set(movement, "m_groundCheckPosition", Create("Ground Check", player.transform).transform);
        // The mask holds only bit 8, the same layer that Register gives the platform prefab.
        Set(movement, "m_layerGround", (LayerMask)(1 << GROUND_LAYER));

        PlayerHealthDamageShoot health = player.AddComponent<PlayerHealthDamageShoot>();
        Set(health, "m_playerBullet", s_playerBullet.transform);
        Set(health, "m_diedEffect", s_deathEffect);
        Set(health, "m_deathFX", new AudioClip("player death"));

        PlayerSounds sounds = player.AddComponent<PlayerSounds>();
        sounds.m_genericStepSound = new AudioClip("step");
        sounds.m_metalStepSound = new AudioClip("metal step");
        sounds.m_collectableSound = new AudioClip("pickup");

        // The foot trigger carries PlayerFootSmoke, and the smoke marker under it starts inactive.
        // PlayerFootSmoke and PlayerMovement both hold that same marker object.
        GameObject foot = Create("Foot", player.transform);
        Trigger(foot, new Vector3(0.5f, 0.5f, 0.5f));
        GameObject smokePosition = Create("Smoke Position", foot.transform);
        smokePosition.SetActive(false);
        PlayerFootSmoke footSmoke = foot.AddComponent<PlayerFootSmoke>();
        footSmoke.m_smokeEffect = s_smoke;
        footSmoke.m_smokePosition = smokePosition;
        movement.m_smokeEffectPosition = smokePosition;
    }

    /// <summary>
    /// Player and monster bullets share this build: a Rigidbody, a 0.3-unit trigger, BulletControl
    /// and an AudioSource with a clip. They differ only in name and tag.
    /// </summary>
    private static GameObject Bullet(string name, string tag)
    {
        GameObject bullet = Asset(name, tag);
        bullet.AddComponent<Rigidbody>();
        Trigger(bullet, new Vector3(0.3f, 0.3f, 0.3f));
        bullet.AddComponent<BulletControl>();
        bullet.AddComponent<AudioSource>().clip = new AudioClip("shot");
        return bullet;
    }

    /// <summary>
    /// An object with a parent is set to that parent's origin; one without a parent keeps its
    /// default position.
    /// </summary>
    private static GameObject Create(string name, Transform parent, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
        {
            go.transform.SetParent(parent);
            go.transform.localPosition = Vector3.zero;
        }
        return go;
    }

    /// <summary>
    /// Goes through Create and then Engine.MakeAsset, and is unparented.
    /// </summary>
    private static GameObject Asset(string name, string tag)
    {
        GameObject go = Create(name, null, tag);
        Engine.MakeAsset(go);
        return go;
    }

    private static GameObject Trigger(GameObject go, Vector3 size)
    {
        BoxCollider trigger = go.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = size;
        return go;
    }

    /// <summary>
    /// Fills the AudioSource that the controller's [RequireComponent] added.
    /// </summary>
    private static AudioSource Music(GameObject go, string clip)
    {
        AudioSource music = go.GetComponent<AudioSource>();
        music.clip = new AudioClip(clip);
        music.loop = true;
        return music;
    }

    private static Text Label(string name, Transform parent, string text)
    {
        Text label = Create(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The label child is named "Text" and sits under the Button, which is how Host.Show recognises
    /// button labels. Listeners are added in the order given; with none, the button does nothing
    /// when clicked.
    /// </summary>
    private static Button AddButton(string name, Transform parent, string label, params UnityAction[] onClick)
    {
        GameObject go = Create(name, parent);
        Button button = go.AddComponent<Button>();
        button.targetGraphic = go.AddComponent<Image>();
        Label("Text", go.transform, label);
        foreach (UnityAction action in onClick)
        {
            button.onClick.AddListener(action);
        }
        return button;
    }

    /// <summary>
    /// The sound flag flips first, then the scene's controller matches its music to it.
    /// </summary>
    private static void AddSoundButton(Transform parent, UnityAction controllerToggleSound)
    {
        GameObject sound = AddButton("Sound", parent, "SOUND").gameObject;
        sound.AddComponent<ButtonTextUpdater>();
        // Listeners run in the order they were added, which gives the order described above.
        sound.GetComponent<Button>().onClick.AddListener(sound.AddComponent<SoundButton>().ToggleSound);
        sound.GetComponent<Button>().onClick.AddListener(controllerToggleSound);
    }

    /// <summary>
    /// Sets a serialized field, private or not, as the inspector does.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        // The field name must match exactly: a wrong name makes GetField return null and throws
        // NullReferenceException, and a value of the wrong type makes SetValue throw
        // ArgumentException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
