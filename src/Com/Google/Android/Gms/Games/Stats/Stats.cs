using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// Provides access to engagement and spend metrics for this title and the currently-
    /// signed-in player.
    /// </summary>
    public interface Stats
    {
        /// <summary>
        /// Asynchronously loads the player stats for the currently signed-in player.
        /// </summary>
        /// <param name="apiClient">The client to use to load stats.</param>
        /// <param name="forceReload">If true, this call will clear any locally cached data and attempt to
        /// fetch the latest data from the server. This would attempt to use up
        /// your remaining daily requests. This flag should only be used to handle
        /// user-initiated refreshes. If false, this call will return cached data.</param>
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient apiClient,
                bool forceReload);
    }
}
