// Stand-in for the Google Play Games plugin and its Android bindings: types that the game's own
// interfaces name but nothing calls, declared empty so those interfaces compile.
using System;

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
    }

    public class PlayerStats
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
