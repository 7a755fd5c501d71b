namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.BasicApi.Multiplayer;
    using GooglePlayGames.Native.PInvoke;

    /// <summary>
    /// Interface abstracting the calls that the Play Game Service makes into
    /// the underlying native code API.
    /// </summary>
    /// <remarks>
    /// <para>Implementatations of this interface contract to provide logic
    /// for the particular target runtime.
    /// </para>
    /// </remarks>
    internal interface IClientImpl
    {
        /// <summary>
        /// The stats arrive through the callback along with a status code, so check the status
        /// before using the PlayerStats value.
        /// </summary>
        void GetPlayerStats(
            IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);

        PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);
    }
}
