/*
 * Keeps weapon skill records in a ScriptableObject list. Each record links a skill Id to a
 * WeaponId, with a name, effect text, an upgrade value type and a note.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SMWeaponSkillData", menuName = "GameData/SMWeaponSkillData", order = 1)]
public class SMWeaponSkillData : ScriptableObject
{
    public List<WeaponSkillInfo> ListInfo = new List<WeaponSkillInfo>();
}

[System.Serializable]
public class WeaponSkillInfo
{
    public string Id;
    public string WeaponId;
    public string Name;
    public string EffectDescription;
    public UpgradeValueType Value;
    public string Note;
}
