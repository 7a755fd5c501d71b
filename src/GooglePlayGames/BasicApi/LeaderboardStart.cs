/*
 * Picks whether scores start from the top or center on the player; there is no zero member.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }
}
