/*
 * Internal contracts for the platform client: IClientImpl creates token clients and platform
 * configuration, and fetches player stats for a native API client pointer, reporting them through
 * a callback. TokenClient exposes email, access token and ID token lookups, some returning
 * directly and some through callbacks.
 */
using System;
using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    interface IClientImpl
    {

        TokenClient CreateTokenClient(string playerId, bool reset);

        PlatformConfiguration CreatePlatformConfiguration();

        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
    }

    // A type-safe delegate for achievement and task progress.
    delegate void ReportProgress(string id, double progress, Action<bool> callback);

    interface TokenClient
    {
        string GetEmail();

        void GetEmail(Action<CommonStatusCodes, string> callback);

        string GetAccessToken();

        void GetIdToken(string serverClientId, Action<String> idTokenCallback);

        void SetRationale(string rationale);
    }
}
