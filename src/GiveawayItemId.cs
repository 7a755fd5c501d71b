/// <summary>
/// Amounts the game gives away.
/// </summary>
public static class GiveawayItemId
{
    /// <summary>
    /// Gems for rating the game.
    /// </summary>
    public const int GiveGemWhenDone = 10;
}
