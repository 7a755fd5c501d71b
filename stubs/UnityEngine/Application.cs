// Stand-in for the engine's UnityEngine.Application, Screen and SystemInfo.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>This machine's network state: reachable while a network interface other than loopback is up.</summary>
        public static NetworkReachability internetReachability => System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        /// <summary>
        /// Always LinuxPlayer in this stub, whatever machine runs it.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "game";
        public static bool isQuitting { get; private set; }

        /// <summary>What OpenURL opened, in order (a log line is written too).</summary>
        public static event Action<string> URLOpened;

        public static void Quit()
        {
            // Unlike Unity, which ends the player, this stub only sets isQuitting and logs, and
            // frames keep running.
            isQuitting = true;
            Debug.Log("Application.Quit");
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine($"[OpenURL] {url}");
            URLOpened?.Invoke(url);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class SystemInfo
    {
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => "PC";
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }
}
