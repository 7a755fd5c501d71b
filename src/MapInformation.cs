using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Layout of one story level, stored in Resources as "Data/MapData/level{zone}-{level}"; each
/// section lists its enemies and, on a boss level, its boss.
/// </summary>
[CreateAssetMenu(fileName = "MapInformation", menuName = "MapData/MapInformation", order = 2)]
public class MapInformation : ScriptableObject
{
    public List<MapSection> Sections = new List<MapSection>();
}
