using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// Result delivered when loading player stats.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Result
    {
        /// <summary>
        /// Returns a PlayerStats object which contains information about
        /// engagement and spend metrics for this title and the currently-signed-in
        /// player.
        /// </summary>
        PlayerStats getPlayerStats();
    }
}
