using System;

/// <summary>
/// One skin of a weapon (element of WeaponInfor.ListWeaponSkin); Cost is paid in the currency
/// that DataManager.UnlockWeaponSkin is given.
/// </summary>
[Serializable]
public class WeaponSkin : SkinBaseInfo
{
    public int Cost;
}
