// Google Play Games achievement and leaderboard ids
public static class GPGSIds {
        /// <summary>
        /// Each const is compiled into the code that uses it, so changing a value means recompiling
        /// every caller.
        /// </summary>
        public const string achievement_that_hurts = "ACHIEVEMENT_ID_THAT_HURTS";
        public const string achievement_there_is_something = "ACHIEVEMENT_ID_THERE_IS_SOMETHING";
        public const string achievement_did_that = "ACHIEVEMENT_ID_DID_THAT";
        /// <summary>
        /// The leaderboard_top_scores and leaderboard_topmost_levels entries are leaderboard ids.
        /// The other entries in the class are achievement ids, as their prefixes show. Keep each
        /// value the same as the id registered for it in the Play Games console, or unlocks and
        /// score posts will target nothing.
        /// </summary>
        public const string leaderboard_top_scores = "LEADERBOARD_ID_TOP_SCORES";
        public const string achievement_first_1000 = "ACHIEVEMENT_ID_FIRST_1000";
        public const string achievement_core_survivalist = "ACHIEVEMENT_ID_CORE_SURVIVALIST";
        public const string leaderboard_topmost_levels = "LEADERBOARD_ID_TOPMOST_LEVELS";
        public const string achievement_monster_of_run = "ACHIEVEMENT_ID_MONSTER_OF_RUN";
        public const string achievement_unlucky_lucky = "ACHIEVEMENT_ID_UNLUCKY_LUCKY";
        public const string achievement_i_can_do_it = "ACHIEVEMENT_ID_I_CAN_DO_IT";
        public const string achievement_welcome_to_the_game = "ACHIEVEMENT_ID_WELCOME_TO_THE_GAME";
        public const string achievement_i_told_you_i_am_rock = "ACHIEVEMENT_ID_I_TOLD_YOU_I_AM_ROCK";
        public const string achievement_first_robot_down = "ACHIEVEMENT_ID_FIRST_ROBOT_DOWN";
}
