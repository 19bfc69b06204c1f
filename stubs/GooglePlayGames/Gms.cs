// Stand-in for Google Play services' Java API as the plug-in exposes it, not the API: the types that
// src/Com names, declared only, since nothing calls them.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class GoogleApiClient
    {
    }

    public class PendingResult<R>
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
