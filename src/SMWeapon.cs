/*
 * Stores one owned weapon as its id, level, selected skin and list of owned skins.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SMWeapon
{
    public int n_Id;
    public int currentLevel;

    public int currentSkin;

    public List<int> skins;

    /// <summary>
    /// Records skinID as owned through SaveSkin, which also creates the list. currentSkin stays 0
    /// until SaveCurrentSkin sets it.
    /// </summary>
    public SMWeapon(int id, int level, int skinID = 1)
    {
        n_Id = id;
        currentLevel = level;
        SaveSkin(skinID);
    }


    /// <summary>
    /// Selects the skin only if it is already owned, and returns whether it did.
    /// </summary>
    public bool SaveCurrentSkin(int currentSkin)
    {
        if (skins.Contains(currentSkin))
        {
            this.currentSkin = currentSkin;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true only when skinID was newly added; a skin already owned returns false.
    /// </summary>
    public bool SaveSkin(int skinID)
    {
        if (skins == null)
        {
            skins = new List<int>();
        }

        if (!skins.Contains(skinID))
        {
            skins.Add(skinID);
            return true;
        }

        return false;
    }
}
