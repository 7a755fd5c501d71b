/*
 * Tracks which weapons the player owns, each as an SMWeapon with its level and skins, and stores
 * the whole list as JSON in PrefData. AddNewWeapon and UpdateWeapon save and raise the upgrade and
 * achievement events. The InitWithId helpers only append and leave saving to the caller.
 */
using System;
using System.Collections.Generic;
using Sydelio.Common;
using UnityEngine;

[Serializable]
public class OwnedWeaponData
{
    public List<SMWeapon> Weapons;

    public OwnedWeaponData()
    {
        Weapons = new List<SMWeapon>();
    }

    public void InitWithId(int id1, int level1, int id2, int level2)
    {
        SMWeapon weapon = new SMWeapon(id1, level1);
        Weapons.Add(weapon);

        SMWeapon weapon2 = new SMWeapon(id2, level2);
        Weapons.Add(weapon2);
    }

    public void InitWithId(int id1, int level1)
    {
        SMWeapon weapon = new SMWeapon(id1, level1);
        Weapons.Add(weapon);
    }

    public void SaveData()
    {
        PrefData.OwnedWeaponData = JsonUtility.ToJson(this);
    }

    /// <summary>
    /// Does nothing if the Id is already owned. Otherwise the weapon starts at level 0 with skinID
    /// recorded as owned; both events are raised before the weapon is appended and saved.
    /// </summary>
    public void AddNewWeapon(int id, int skinID = 1)
    {
        var exist = GetWeapon(id);
        if (exist != null)
        {
            return;
        }

        EventDispatcher.Dispatch(EventKey.OnUpgradeWeapon);
        EventDispatcher.Dispatch(EventKey.OnUpdateAchievement);
        SMWeapon sw = new SMWeapon(id, 0, skinID);
        Weapons.Add(sw);
        SaveData();
    }

    /// <summary>
    /// SaveSkin adds skinID to the owned skins without changing the selected skin.
    /// </summary>
    public void UpdateWeapon(int id, int level, int skinID = 1)
    {
        var weapon = Weapons.Find(w => w.n_Id == id);
        if (weapon == null)
        {
            Utilities.Log("Cannot find weapon " + id);
            return;
        }

        weapon.currentLevel = level;
        weapon.SaveSkin(skinID);
        EventDispatcher.Dispatch(EventKey.OnUpgradeWeapon);
        EventDispatcher.Dispatch(EventKey.OnUpdateAchievement);
        SaveData();
    }

    public SMWeapon GetWeapon(int id)
    {
        return Weapons.Find(x => x.n_Id == id);
    }
}
