/*
 * Holds the map and level list for map selection, and can rebuild each level's enemy list from
 * MapInformation assets in Resources. UpdateEnemies walks maps and levels in order and builds an
 * asset path from their 1-based positions. It then turns each section's enemy and boss ids into
 * lowercase e codes through GetNum.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "SMMapSelectionData", menuName = "GameData/MapSelectionData", order = 2)]
public class SMMapSelectionData : ScriptableObject
{
    public List<SMMapData> ListMap = new List<SMMapData>();
    public List<string> MageStatueID = new List<string>();

    public void FromJson(string json)
    {
        JsonUtility.FromJsonOverwrite(json, this);
    }

    public void UpdateEnemies()
    {
        foreach (var map in ListMap)
        {
            foreach (var level in map.LevelInfomation)
            {
                // Positions come from IndexOf plus 1: the third level of the first map gives
                // level1-3, loaded from Data/MapData/level1-3.
                var path = "level" + (ListMap.IndexOf(map) + 1) + "-" + (map.LevelInfomation.IndexOf(level) + 1);
                var assetPath = "Data/MapData/" + path;
                var mapInformation = Resources.Load<MapInformation>(assetPath);
                // A level with no map asset yet keeps its list.
                if (mapInformation == null) continue;
                level.MapEnemies.Clear();
                foreach (var section in mapInformation.Sections)
                {
                    foreach (var enemy in section.Enemies)
                    {
                        // The id's text is reduced to its digits, so an id whose text is E12
                        // becomes e12; codes already listed are skipped.
                        var e = "e" + GetNum(enemy.Id.ToString());
                        if (!level.MapEnemies.Contains(e))
                        {
                            level.MapEnemies.Add(e);
                        }
                    }

                    // Bosses are appended without the Contains check used for regular enemies.
                    if (section.Boss.Id != EnemyTypeID.E0 && section.Boss.Id != 0)
                    {
                        level.MapEnemies.Add("e" + GetNum(section.Boss.Id.ToString()));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds an int from the decimal digits of s, in order, ignoring every other character: E1
    /// gives 1, and text with no digits gives 0.
    /// </summary>
    private int GetNum(string s)
    {
        int number = 0;

        foreach (char c in s)
        {
            int n = c - '0';
            if (n > 9 || n < 0)
                continue;

            number = number * 10 + n;
        }

        return number;
    }
}

[System.Serializable]
public class SMMapBaseData
{
    public int Map;
    public string Name;
}

[System.Serializable]
public class SMMapData
{
    public int Map;
    public string Name;
    public int RequiredStar;
    public bool Unlocked;
    public bool IsComingSoon;
    public List<LevelInfo> LevelInfomation;

    /// <summary>
    /// Copies only unlock flags, level by level for the first data.LevelInfomation.Count levels, so
    /// this list must be at least that long.
    /// </summary>
    public void CloneWithoutBg(SMMapData data)
    {
        Unlocked = data.Unlocked;
        for (int i = 0; i < data.LevelInfomation.Count; i++)
        {
            LevelInfomation[i].Unlocked = data.LevelInfomation[i].Unlocked;
        }
    }

    public int GetTotalStar()
    {
        return 8;
    }
}

[System.Serializable]
public class LevelInfo
{
    public int map;
    public int level;
    public string Name;
    public bool Unlocked;
    public int StartAmount;
    public List<string> MapEnemies = new List<string>();
}
