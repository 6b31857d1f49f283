/*
 * Internal boundary to the native client. It builds the platform configuration, loads player stats
 * through a callback, places popups by Gravity and creates token clients.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
	/// <summary>
	/// Client simple abstraction.
	/// </summary>
	internal interface IClientImpl
	{
		PlatformConfiguration CreatePlatformConfiguration(
			PlayGamesClientConfiguration clientConfig);

		void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);

		void SetGravityForPopups(IntPtr apiClient, Gravity gravity);

		TokenClient CreateTokenClient(bool reset);
	}
}
