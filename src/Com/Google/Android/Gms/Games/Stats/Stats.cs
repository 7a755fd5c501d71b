namespace Com.Google.Android.Gms.Games.Stats {

	using Com.Google.Android.Gms.Common.Api;
	/// <summary>
	/// An interface for accessing Stats in the Games API.
	/// </summary>
	public interface Stats {
		/// <summary>
		/// Asynchronously load the signed-in player's stats.
		/// The save stats are returned in a <seealso cref="Stats_LoadPlayerStatsResult"/>
		/// that will be provided to the provided callback.
		/// The callback will be run on the calling {@link Handler} or Looper if
		/// none is provided.
		/// </summary>
		/// <param name="client"> The GoogleApiClient object. </param>
		/// <param name="forceReload"> If true, this call will clear any locally cached data and attempt to
		///                   fetch the latest data from the server. This would commonly be used for
		///                   something like a user-refresh.  Since this would likely cause a
		///                   network-hit its not recommended this be used automatically.<br/>
		///                   This is only safe to use if your game is in the foreground as it could fail. If
		///                   set to false, this method will return cached data.  If the cache is empty,
		///                   or expired it will then make a network call and fetch fresh data. </param>
		/// <returns> An instance of PendingResult that the caller can use to set up further callbacks or wait for the result synchronously. </returns>
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient client, bool forceReload);
	}

	/// <summary>
	/// Result delivered when {@code Game.loadPlayerStats} returns.  On success,
	/// the return from getPlayerStats()
	/// can be used to get infomration about the player.
	/// </summary>
	public interface Stats_LoadPlayerStatsResult : Result {
		/// <summary>
		/// The stats for the player performing the action.
		/// </summary>
		/// <returns> The stats that we have cached locally. </returns>
		PlayerStats getPlayerStats();
	}
}
