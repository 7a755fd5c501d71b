using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

namespace Sydelio.Common
{
    public static class Events
    {
        public static class Screen
        {
            public const string GamePlay = "GamePlay";
        }
        public enum Category
        {
            Weapon,
            Character,
            Pet,
        }
        public static void LogOpenScreen(string screen) { }
        public static void Log(string eventName) { }
        public static void BuildItem(string name, Category category, int amount) { }
        public static void UpgradeItem(string name, Category category, int amount) { }
        public static void LevelComplete(string level, string group) { }
        public static void LevelGameOver(string level, string group) { }
        public static void LogIapStats(string productId, string status) { }
    }
}
