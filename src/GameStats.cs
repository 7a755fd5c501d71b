using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Kill statistics of the current run: how many of each enemy (by its "E{ID}" id) were killed.
/// GameManager clears them when a level starts.
/// </summary>
public class GameStats : MonoBehaviour
{
    public static GameStats instance;

    private readonly Dictionary<string, int> kills = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

    public int TotalKills { get; private set; }

    private void Awake()
    {
        instance = this;
    }

    public void ResetStats()
    {
        kills.Clear();
        TotalKills = 0;
    }

    public void AddEnemy(EnemyInfor info)
    {
        if (info == null)
        {
            return;
        }
        kills.TryGetValue(info.SID, out int count);
        kills[info.SID] = count + 1;
        TotalKills++;
    }

    /// <summary>
    /// An enemy that died to the first hit it took (the "one hit, one kill" achievement).
    /// </summary>
    public void AddOneHitKill()
    {
        PrefData.PlayerOneHit1Times++;
    }

    /// <summary>
    /// Kills of the enemy with that id this run; the id is the mission's TargetId, e.g. "E1".
    /// </summary>
    public int GetKillNumber(string enemyId)
    {
        return !string.IsNullOrEmpty(enemyId) && kills.TryGetValue(enemyId, out int count) ? count : 0;
    }
}
