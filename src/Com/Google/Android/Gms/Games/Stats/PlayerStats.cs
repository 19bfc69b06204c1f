namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// Object representing stats about the player's engagement with the game, and the likelihood
    /// of future value. These are for the current Player who is signed in.
    /// </summary>
    public interface PlayerStats
    {
        // Engagement Metrics

        /// <summary>
        /// The average session length, in millis.
        /// </summary>
        float getAverageSessionLength();

        /// <summary>
        /// The percentage likelihood that the player will churn from the game (i.e. will they
        /// stop playing entirely such that they no longer generate any value).
        /// </summary>
        float getChurnProbability();

        /// <summary>
        /// The number of full days since the player last played.
        /// </summary>
        int getDaysSinceLastPlayed();

        /// <summary>
        /// The total number of in-app purchases this player has made.
        /// </summary>
        int getNumberOfPurchases();

        /// <summary>
        /// The total number of sessions this player has played.
        /// </summary>
        int getNumberOfSessions();

        /// <summary>
        /// The percentile of sessions for this player, relative to all other players in this game.
        /// For example, if this value is 36, it means that this player played more sessions than 36%
        /// of the players in the game.
        /// </summary>
        float getSessionPercentile();

        /// <summary>
        /// The percentile of spend for this player, relative to all other players in this game.
        /// </summary>
        float getSpendPercentile();

        // Spend Metrics

        /// <summary>
        /// The percentage likelihood that the player will spend real money next session.
        /// If the player has already spent in the current session, the value will be 1.
        /// </summary>
        float getSpendProbability();

        /// <summary>
        /// Probability that the player will be a high spender.
        /// </summary>
        float getHighSpenderProbability();

        /// <summary>
        /// Predicted spend over the next 28 days.
        /// </summary>
        float getTotalSpendNext28Days();
    }
}
