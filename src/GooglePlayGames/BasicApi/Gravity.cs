namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Placement of popups on the screen.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// There is no zero member, so default(Gravity) matches none of these values.
        /// </summary>
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1
    }
}
