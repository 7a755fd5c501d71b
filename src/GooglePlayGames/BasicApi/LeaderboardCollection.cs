/*
 * Picks public or social leaderboards; no member is zero, so default(LeaderboardCollection)
 * matches none.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }
}
