/*
 * A data asset listing the mini mode's seasons, created from the GameData menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "MiniModeData", menuName = "GameData/MiniModeData", order = 5)]
public class MiniModeData : ScriptableObject
{
    public List<MiniModeSeason> ListSeason = new List<MiniModeSeason>();
}
