/*
 * Internal token contract. The Set and Add methods choose what to request, and NeedsToRun tells
 * whether a fetch is needed. FetchTokens performs the fetch with an int status callback, and the
 * getters read the results.
 */
using System;

namespace GooglePlayGames
{
	/// <summary>
	/// Token Client simple abstraction.  
	/// </summary>
	internal interface TokenClient {
        string GetEmail();
        string GetAuthCode();
        string GetIdToken();
        void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback);
        void Signout();
        void SetRequestAuthCode(bool flag, bool forceRefresh);
        void SetRequestEmail(bool flag);
        void SetRequestIdToken(bool flag);
        void SetWebClientId(string webClientId);
        void SetAccountName(string accountName);
        void AddOauthScopes(string[] scopes);
        void SetHidePopups(bool flag);
        bool NeedsToRun();
        void FetchTokens(Action<int> callback);
	}
}
