using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{

	/// <summary> An object representing the result of an operation to load a
	/// <see cref="com.google.android.gms.games.stats.PlayerStats">PlayerStats</see> object.
	/// </summary>
	/// <seealso cref="com.google.android.gms.games.Games.Stats#loadPlayerStats(com.google.android.gms.common.api.GoogleApiClient, boolean)">
	///      </seealso>
	public interface Stats_LoadPlayerStatsResult : Result
	{
		/// <summary> Gets the player stats loaded by the operation.</summary>
		/// <returns> a <see cref="com.google.android.gms.games.stats.PlayerStats">PlayerStats</see> object.
		/// </returns>
		PlayerStats getPlayerStats();
	}
}
