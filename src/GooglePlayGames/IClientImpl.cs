/*
 * Internal per-platform client hooks that build the platform configuration and token client, fetch
 * player stats and place popups, using a native API client handle.
 */
using System;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// apiClientPtr is a native handle; the result comes back in the callback together with a
        /// status code.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr, Action<GooglePlayGames.BasicApi.CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, GooglePlayGames.BasicApi.Gravity gravity);
    }

    /// <summary>
    /// Takes the same parameters as ISocial.ReportProgress: an ID, a progress value and a bool
    /// result callback.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
