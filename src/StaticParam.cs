/// <summary>
/// Values shared across the game: server addresses, store ids and the current run's revive count.
/// </summary>
public static class StaticParam
{
    /// <summary>
    /// The server settings (ServerSetting JSON).
    /// </summary>
    public const string ServerAPI = "https://v2.gamestudio.example/api/swordman/setting";

    /// <summary>
    /// Store ids of the app; the server settings replace them when a new version is out.
    /// </summary>
    public static string AppAndroidId;
    public static string AppiOSId;

    /// <summary>
    /// Revives used in the current run; the revive price depends on it.
    /// </summary>
    public static int CountRevive;
}
