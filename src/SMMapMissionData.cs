/*
 * Holds mission data for each map in a ScriptableObject that can be overwritten from JSON, and
 * counts completed missions as stars.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "SMMapMissionData", menuName = "GameData/MapMissionData", order = 2)]
public class SMMapMissionData : ScriptableObject
{
    public List<SMMissionData> ListMissionData = new List<SMMissionData>();
    public bool ShowUI = true;

    /// <summary>
    /// Starts with seven default entries, each holding one level with one mission. FromJson
    /// replaces this list when the JSON contains it.
    /// </summary>
    public SMMapMissionData()
    {
        ListMissionData.Add(new SMMissionData());
        ListMissionData.Add(new SMMissionData());
        ListMissionData.Add(new SMMissionData());
        ListMissionData.Add(new SMMissionData());
        ListMissionData.Add(new SMMissionData());
        ListMissionData.Add(new SMMissionData());
        ListMissionData.Add(new SMMissionData());
    }

    public void FromJson(string json)
    {
        JsonUtility.FromJsonOverwrite(json, this);
    }

    public int GetTotalStars()
    {
        // Sums every map's stars, each being a count of completed missions.
        return ListMissionData.Sum(data => data.GetTotalStars());
    }
}
