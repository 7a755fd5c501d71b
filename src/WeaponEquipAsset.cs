using UnityEngine;

/// <summary>
/// An in-game asset of an equipped weapon, listed in DataManager.WeaponEquipAssetData; no script
/// reads it yet.
/// </summary>
[CreateAssetMenu(fileName = "WeaponEquipAsset", menuName = "GameData/WeaponEquipAsset", order = 7)]
public class WeaponEquipAsset : ScriptableObject
{
}
