using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{

	/// <summary> An object representing a set of stats metrics(derived and provided)
	/// for a player.
	/// <p>
	/// This interface cannot be instantiated outside the SDK.  To obtain an instance
	/// of the interface, call Games.Stats.load
	/// </summary>
	public interface Stats
	{

		/// <summary> Loads the player's stats.
		/// @return The results of the load operation.
		/// </summary>
		/// <param name="apiClient">
		/// A connected GoogleApiClient instance.
		/// </param>
		/// <param name="forceReload">
		/// If true, this call will clear any locally
		/// cached data and attempt to fetch the latest data from the
		/// server.  This would commonly be used for something like a
		/// user-initiated refresh.  Normally, this should be set to
		/// <code>false</code> to gain advantages of data caching.
        /// </param>
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient apiClient, bool forceReload);

	}
}
