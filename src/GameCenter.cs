using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Signs the player in to the platform's game service when the service starts and gives the
/// player's id, the identity the game servers know the player by.
/// </summary>
public class GameCenter : MonoService<GameCenter>
{
    private PlayGamesPlatform platform;

    /// <summary>
    /// Signed in at once, so the id is the same from the first call on.
    /// </summary>
    private void Awake()
    {
        platform = PlayGamesPlatform.Activate();
        platform.Authenticate(success =>
        {
            Utilities.Log(success ? "[GameCenter] Signed in: " + platform.GetUserId() : "[GameCenter] Sign-in failed");
        });
    }

    /// <summary>
    /// The signed-in player's id; without a sign-in, the device's id.
    /// </summary>
    public string GetUserId()
    {
        if (platform != null && platform.IsAuthenticated())
            return platform.GetUserId();
        return SystemInfo.deviceUniqueIdentifier;
    }
}
