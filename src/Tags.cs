/*
 * Holds the tag, object-name, scene, animation and save-key strings that scripts compare against.
 * The fields are public static and not readonly, so any code can reassign them at runtime. Tag
 * tests use exact, case-sensitive string equality.
 */
using UnityEngine;

public class Tags {

        // tags for player objects
        public static string PLAYER_TAG = "Player";
        public static string PLATFORM_TAG = "Platform";
        /// <summary>
        /// The player's trigger handler moves this object 120 units ahead and asks
        /// LevelGeneratorPooling for more platforms.
        /// </summary>
        public static string MORE_PLATFORMS_TAG = "MorePlatforms";
        public static string HEALTH_TAG = "Health";

        public static string MONSTER_TAG = "Monster";
        /// <summary>
        /// The player dies on touching a MonsterBullet trigger. A monster dies on a PlayerBullet
        /// trigger.
        /// </summary>
        public static string MONSTER_BULLET_TAG = "MonsterBullet";
        public static string PLAYER_BULLET_TAG = "PlayerBullet";
        public static string BOUNDS_TAG = "Bounds";
        public static string SPACESHIP_TAG = "Spaceship";

        // game objects names
        public static string BACKGROUND_GAME_OBJ = "Background";
        /// <summary>
        /// GameObject.Find looks objects up by exact name, so these must match the scene hierarchy
        /// names.
        /// </summary>
        public static string LEVELGENERATOR_GAME_OBJ = "LevelGenerator";
        public static string GAMEPLAY_CONTROLLER_OBJ = "Gameplay Controller";

        // Used in gameplay scene
        public static string SCORE_TEXT_OBJ = "Score Text";
        public static string HEALTH_TEXT_OBJ = "Health Text";
        public static string LEVEL_TEXT_OBJ = "Level Text";

        public static string PAUSE_PANEL_OBJ = "Pause Panel";
        public static string GAMEOVER_PANEL_OBJ = "Game Over Panel";
        public static string LEVEL_DONE_PANEL_OBJ = "Level Done Panel";

        /// <summary>
        /// The player scripts find these buttons in Awake and replace their onClick listeners.
        /// </summary>
        public static string SHOOT_BUTTON_OBJ = "Shoot Btn";
        public static string JUMP_BUTTON_OBJ = "Jump Btn";

        public static string TOTAL_SCORE_OBJ = "Total Score";
        public static string TOTAL_SCORE_TITLE_OBJ = "Total Score Title";

        // Animations
        public static string ANIMATION_TRIGGER_STARTRUN = "startRun";
        /// <summary>
        /// Animator triggers are matched by exact parameter name.
        /// </summary>
        public static string ANIMATION_TRIGGER_JUMP = "jump";
        public static string ANIMATION_TRIGGER_LANDED = "landed";

        // Other
        public static string GAMEPLAY_SCENE = "Gameplay";
        public static string MAINMENU_SCENE = "MainMenu";

        // Game stats saving format
        public static string SCORE_SERIALIZABLE_KEY = "score";
        public static string HEALTH_SERIALIZABLE_KEY = "health";
        public static string LEVEL_SERIALIZABLE_KEY = "level";
        public static string GAMESTATS_FILENAME = "/state.game";

        public static string GOOGLE_PLAY_GAMES_CAN_NOT_LOGIN_POPUP_PROP_NAME = "gpgShowCountdown";
}
