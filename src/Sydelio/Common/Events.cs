/*
 * Builds each analytics call into a line of the form "[analytics] name key=value ..." and hands it
 * to Debug.Log through the single Send helper. No call has a return value or keeps any state.
 */
using UnityEngine;

namespace Sydelio.Common
{
    /// <summary>
    /// Analytics events. The analytics service is not part of this build: each event is one log line.
    /// </summary>
    public static class Events
    {
        /// <summary>Screen names for LogOpenScreen.</summary>
        public static class Screen
        {
            public const string GamePlay = "GamePlay";
        }

        /// <summary>
        /// Written by name in the log line, for example "category=Weapon".
        /// </summary>
        public enum Category
        {
            Weapon,
            Character,
            Pet
        }

        public static void LogOpenScreen(string screen)
        {
            Send("open_screen", $"screen={screen}");
        }

        public static void Log(string eventName)
        {
            Send(eventName, string.Empty);
        }

        public static void BuildItem(string name, Category category, int amount)
        {
            Send("build_item", $"name={name} category={category} amount={amount}");
        }

        public static void UpgradeItem(string name, Category category, int amount)
        {
            Send("upgrade_item", $"name={name} category={category} amount={amount}");
        }

        public static void LevelComplete(string level, string group)
        {
            Send("level_complete", $"level={level} group={group}");
        }

        public static void LevelGameOver(string level, string group)
        {
            Send("level_game_over", $"level={level} group={group}");
        }

        public static void LogIapStats(string productId, string status)
        {
            Send("iap_stats", $"product={productId} status={status}");
        }

        private static void Send(string eventName, string parameters)
        {
            // When the parameters are empty, the line ends at the event name with no trailing
            // space.
            Debug.Log(string.IsNullOrEmpty(parameters) ? $"[analytics] {eventName}" : $"[analytics] {eventName} {parameters}");
        }
    }
}
