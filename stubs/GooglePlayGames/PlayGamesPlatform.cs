// Stand-in for the Google Play Games plug-in's sign-in (GooglePlayGames.PlayGamesPlatform): there is
// no Play Games service here, so the local player signs in at once. Their player id ("g" and 20
// digits) is made on the first sign-in and kept in PlayerPrefs, so it stays the same across runs.
using System;
using System.Text;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private const string PlayerIdKey = "PlayGames.PlayerId";

        private static PlayGamesPlatform instance;
        private bool authenticated;

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        public static PlayGamesPlatform Activate() => Instance;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            PlayerId();
            callback?.Invoke(true);
        }

        public bool IsAuthenticated() => authenticated;

        /// <summary>The signed-in player's id; "0" before sign-in, as the plug-in gives.</summary>
        public string GetUserId() => authenticated ? PlayerId() : "0";

        private static string PlayerId()
        {
            string id = PlayerPrefs.GetString(PlayerIdKey);
            if (string.IsNullOrEmpty(id))
            {
                StringBuilder digits = new StringBuilder("g");
                System.Random random = new System.Random();
                for (int i = 0; i < 20; i++)
                {
                    digits.Append((char)('0' + random.Next(10)));
                }
                id = digits.ToString();
                PlayerPrefs.SetString(PlayerIdKey, id);
            }
            return id;
        }
    }
}
