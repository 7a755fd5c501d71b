/*
 * Sets a leaderboard period of daily, weekly or all time, with values starting at 1.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }
}
