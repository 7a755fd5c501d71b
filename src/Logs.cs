using UnityEngine;

/// <summary>
/// The game's logger.
/// </summary>
public static class Logs
{
    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
