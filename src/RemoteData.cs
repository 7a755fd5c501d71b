using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Values the game takes from the server's remote configuration. The defaults hold until the
/// configuration arrives; the last configuration fetched is kept and applied on the next start.
/// </summary>
public class RemoteData : MonoService<RemoteData>
{
    private const string ConfigAPI = "https://v2.gamestudio.example/api/swordman/config";
    private const string CacheKey = "REMOTE_DATA";

    /// <summary>
    /// Chance in percent of an interstitial when a level ends.
    /// </summary>
    public int AdsFinishStoryPercent;
    /// <summary>
    /// The trigger keys the server handles (DataManager.PushTrigger).
    /// </summary>
    public List<string> TriggerKey;

    public void AddDefaultData()
    {
        AdsFinishStoryPercent = 30;
        TriggerKey = new List<string>();
    }

    /// <summary>
    /// Applies the last configuration kept, then fetches the current one.
    /// </summary>
    public void LoadAsyncData()
    {
        Apply(PlayerPrefs.GetString(CacheKey));
        StartCoroutine(IEFetch());
    }

    private IEnumerator IEFetch()
    {
        using (var www = new WWW(ConfigAPI))
        {
            yield return www;
            if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text))
            {
                Utilities.Log("[RemoteData] Fetch failed: " + www.error);
                yield break;
            }
            if (Apply(www.text))
            {
                PlayerPrefs.SetString(CacheKey, www.text);
            }
        }
    }

    /// <summary>
    /// Values missing from the JSON keep theirs; a JSON that cannot be read changes nothing.
    /// </summary>
    private bool Apply(string json)
    {
        if (string.IsNullOrEmpty(json))
            return false;
        try
        {
            JsonUtility.FromJsonOverwrite(json, this);
            return true;
        }
        catch (Exception ex)
        {
            Utilities.Log("[RemoteData] Bad configuration: " + ex.Message);
            return false;
        }
    }
}
