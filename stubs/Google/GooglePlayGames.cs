// Stand-in for the Google Play Games plug-in's types (GooglePlayGames and its BasicApi, Events, Multiplayer
// and Native.PInvoke namespaces) that the game's interfaces name: declarations only.
namespace GooglePlayGames
{
    /// <summary>Gets sign-in tokens for the player.</summary>
    public interface TokenClient
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>The status codes of a Google API call.</summary>
    public enum CommonStatusCodes
    {
    }

    /// <summary>The settings the Play Games client is created with.</summary>
    public struct PlayGamesClientConfiguration
    {
    }

    /// <summary>A player's stats.</summary>
    public class PlayerStats
    {
    }

    /// <summary>The outcome of a Play Games request.</summary>
    public enum ResponseStatus
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>An event the game records progress on.</summary>
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>An invitation to a multiplayer match.</summary>
    public class Invitation
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    /// <summary>The native platform settings built from a client configuration.</summary>
    public class PlatformConfiguration
    {
    }
}
