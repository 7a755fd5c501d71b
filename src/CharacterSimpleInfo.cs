using System;

/// <summary>
/// A hero given by a gift code or a mail: the same {ID, SkinID, CurrentLevel} as a given sword.
/// </summary>
[Serializable]
public class CharacterSimpleInfo : WeaponSimpleInfo
{
}
