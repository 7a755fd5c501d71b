// Stand-in for the Google Play Games Java API's player stats types (Com.Google.Android.Gms.Games.Stats)
// that the game's Stats interface names; the Stats and Stats_LoadPlayerStatsResult interfaces are in src.
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>A player's stats, as the Java API returns them.</summary>
    public interface PlayerStats
    {
    }

    /// <summary>The result of loadPlayerStats: the call's status and the stats it loaded.</summary>
    public class Stats_LoadPlayerStatsResultObject : Stats_LoadPlayerStatsResult
    {
        private readonly Status status;
        private readonly PlayerStats playerStats;

        public Stats_LoadPlayerStatsResultObject(Status status, PlayerStats playerStats)
        {
            this.status = status;
            this.playerStats = playerStats;
        }

        public Status getStatus() => status;

        public PlayerStats getPlayerStats() => playerStats;
    }
}
