using System;
using System.Collections;
using UnityEngine;

namespace Sydelio.CloudData
{
    /// <summary>
    /// The player's cloud: the saved progress (UserData) and the server's mail. The cloud copy is
    /// read once before the first save; when it is newer than the local data (a higher data
    /// version, as after a reinstall) it replaces the local progress.
    /// </summary>
    public class CloudManager : MonoService<CloudManager>
    {
        private const string UserDataAPI = "https://v2.gamestudio.example/api/swordman/userdata/";
        private const string MessageAPI = "https://v2.gamestudio.example/api/swordman/message";

        private GameCenter gameCenter;
        private bool cloudLoaded;
        private Coroutine loading;

        public override void OnAwake()
        {
            gameCenter = GameCenter.Instance;
            if (!cloudLoaded)
                LoadDataFromCloud();
        }

        private string EscapedUserId
        {
            get
            {
                if (gameCenter == null)
                    gameCenter = GameCenter.Instance;
                return Uri.EscapeDataString(gameCenter.GetUserId());
            }
        }

        #region User data

        public void SaveDataToCloud()
        {
            StartCoroutine(IESaveDataToCloud());
        }

        private IEnumerator IESaveDataToCloud()
        {
            // Saving before the cloud copy is read could overwrite newer progress kept there.
            if (!cloudLoaded)
            {
                yield return LoadDataFromCloud();
            }
            if (!cloudLoaded)
            {
                Utilities.Log("[Cloud] Not saved: the cloud data could not be read");
                yield break;
            }

            var json = JsonUtility.ToJson(PrefData.SaveLocalToCloud());
            var url = string.Format("{0}save?device={1}&data={2}", UserDataAPI, EscapedUserId, Uri.EscapeDataString(json));
            using (var www = new WWW(url))
            {
                yield return www;
                Utilities.Log(string.IsNullOrEmpty(www.error) ? "[Cloud] Saved" : "[Cloud] Save failed: " + www.error);
            }
        }

        private Coroutine LoadDataFromCloud()
        {
            if (loading == null)
            {
                loading = StartCoroutine(IELoadDataFromCloud());
            }
            return loading;
        }

        private IEnumerator IELoadDataFromCloud()
        {
            using (var www = new WWW(UserDataAPI + "load?device=" + EscapedUserId))
            {
                yield return www;
                loading = null;
                if (!string.IsNullOrEmpty(www.error))
                {
                    Utilities.Log("[Cloud] Load failed: " + www.error);
                    yield break;
                }
                cloudLoaded = true;

                // An empty answer: nothing is saved in the cloud yet.
                var cloud = string.IsNullOrEmpty(www.text) ? null : JsonUtility.FromJson<UserData>(www.text);
                if (cloud == null || cloud.DVerion <= PrefData.DataVersion)
                    yield break;

                Utilities.Log(string.Format("[Cloud] Restoring data version {0} over {1}", cloud.DVerion, PrefData.DataVersion));
                PrefData.SyncCloudToLocal(cloud);
                // Tables already built from the old prefs are built again from the restored ones.
                if (DataManager.instance != null && DataManager.instance.OwnedCharacterData != null)
                {
                    DataManager.instance.InitData(null);
                }
                Common.EventDispatcher.Dispatch(Common.EventKey.OnCoinChange);
            }
        }

        #endregion

        #region Message

        /// <summary>
        /// Adds the server's new mail to the unread mail (PrefData.UnreadMail), leaving out mail
        /// already unread or in the mailbox; onFetched runs when some was added.
        /// </summary>
        public void FetchNewMessage(Action onFetched)
        {
            StartCoroutine(IEFetchNewMessage(onFetched));
        }

        private IEnumerator IEFetchNewMessage(Action onFetched)
        {
            using (var www = new WWW(MessageAPI + "?device=" + EscapedUserId))
            {
                yield return www;
                if (!string.IsNullOrEmpty(www.error))
                {
                    Utilities.Log("[Cloud] Fetching mail failed: " + www.error);
                    yield break;
                }

                var received = string.IsNullOrEmpty(www.text) ? null : JsonUtility.FromJson<ServerMessageData>(www.text);
                if (received == null || received.Data == null || received.Data.Count == 0)
                    yield break;

                var unread = ReadMails(PrefData.UnreadMail);
                var cached = ReadMails(PrefData.MailBox);
                var added = 0;
                foreach (var mail in received.Data)
                {
                    if (mail == null || string.IsNullOrEmpty(mail.ID) || Contains(unread, mail.ID) || Contains(cached, mail.ID))
                        continue;
                    unread.Data.Add(mail);
                    added++;
                }
                if (added == 0)
                    yield break;

                PrefData.UnreadMail = JsonUtility.ToJson(unread);
                onFetched?.Invoke();
            }
        }

        private static ServerMessageData ReadMails(string json)
        {
            var mails = string.IsNullOrEmpty(json) ? null : JsonUtility.FromJson<ServerMessageData>(json);
            return mails ?? new ServerMessageData();
        }

        private static bool Contains(ServerMessageData mails, string id)
        {
            return mails.Data.Exists(m => m != null && id.Equals(m.ID));
        }

        #endregion
    }
}
