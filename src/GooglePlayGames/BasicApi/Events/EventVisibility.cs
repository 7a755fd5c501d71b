namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Information about event visibility.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Hidden event.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Revealed event.
        /// </summary>
        Revealed = 2
    }
}
