/*
 * Keeps one background prefab under this object, chosen by game mode. Tutorial uses the first zone
 * background, story and special modes use the current zone's, and mini mode uses a separate list
 * indexed by the current level. Each spawn method compares the wanted prefab name with
 * _currentPath. On a match it reactivates the existing instance; otherwise it releases the old
 * one, looks the prefab up in the prefab cache's background set and spawns it as a child.
 * _currentPath and _currentBG are the shared state, and ReleaseBackground resets both.
 */
using System;
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
    GameObject _currentBG;
    string[] _zonePath = new string[] { "Z1BG", "Z2BG", "Z3BG", "Z4BG" };
    /// <summary>
    /// Indexed by CurrentLevel - 1, so only levels 1 to 3 map to an entry.
    /// </summary>
    string[] _minimodePath = new string[] { "MINI1BG", "Z4BG", "Z3BG" };

    string _currentPath = string.Empty;

    public void UpdateIngameBackground()
    {
        switch (GameManager.Instance.gameMode)
        {
            case GameMode.Tutorial:
                SpawnBGForTutorial();
                break;
            case GameMode.StoryMode:
                SpawnBGForZone(GameManager.Instance.CurrentZone);
                break;
            case GameMode.SpecialMode:
                SpawnBGForZone(GameManager.Instance.CurrentZone);
                break;
            case GameMode.MiniMode:
                SpawnBGForMinimode();
                break;
            default:
                break;
        }
    }

    public void ReleaseBackground()
    {
        this.transform.ClearChilds();
        // Clearing the path stops the next spawn call from treating the released background as
        // still loaded.
        _currentPath = string.Empty;
        _currentBG = null;
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
    

    void SpawnBGForTutorial()
    {
        // The tutorial uses zone 1's name, so tutorial and zone 1 share and reuse one instance.
        if (_currentPath.Equals(_zonePath[0])) 
        {
            _currentBG.SetActive(true);
            return;
        }

        ReleaseBackground();
        
        var prefab = Global.Instance.PrefabCache.GetPrefab(Global.Instance.PrefabCache.Backgrounds, _zonePath[0]);
        // A missing prefab leaves the manager with no background and no path.
        if (!prefab) return;
        _currentPath = _zonePath[0];
        _currentBG = ObjectPoolExtensions.Spawn(prefab, this.transform);
    }

    void SpawnBGForZone(int zone, Vector3 pos = default(Vector3))
    {
        // Zones 5 and above are ignored and zone 0 or below falls back to 1; zone 3, for example,
        // maps to _zonePath[2].
        if (zone >= 5) return;

        if (zone < 1) zone = 1;

        // When the requested background is already loaded, it is shown again rather than spawned
        // again.
        if (_currentPath.Equals(_zonePath[zone - 1]))
        {
            _currentBG.SetActive(true);
            return;
        }

        ReleaseBackground();

        var prefab = Global.Instance.PrefabCache.GetPrefab(Global.Instance.PrefabCache.Backgrounds, _zonePath[zone - 1]);
        if (!prefab) return;
        _currentPath = _zonePath[zone - 1];
        _currentBG = ObjectPoolExtensions.Spawn(prefab, this.transform, pos);
    }


    void SpawnBGForMinimode()
    {
        var path = _minimodePath[GameManager.Instance.CurrentLevel - 1];

        if (_currentPath.Equals(path))
        {
            _currentBG.SetActive(true);
            return;
        }

        ReleaseBackground();

        var prefab = Global.Instance.PrefabCache.GetPrefab(Global.Instance.PrefabCache.Backgrounds, path);
        if (!prefab) return;
        _currentPath = path;
        _currentBG = ObjectPoolExtensions.Spawn(prefab, this.transform, Vector3.zero);
    }
}
