using System;
using System.Collections.Generic;

/// <summary>
/// One pet with its levels and forms. The whole list is saved as JSON into
/// PrefData.OwnedPetData, so every field here is player data once loaded.
/// </summary>
[Serializable]
public class PetInfor
{
    public int ID;
    public string Name;
    public string Description;
    public string ImgName;
    /// <summary>
    /// -1 means not owned; crafting is the upgrade from -1 to level 0.
    /// </summary>
    public int currentLevel = -1;
    public List<PetLevelInfor> LevelInfos = new List<PetLevelInfor>();
    public MaterialCraftInfo UnlockMaterial;
    public MaterialCraftInfo UpgradeMaterial;
    public List<PetSkin> ListSkin = new List<PetSkin>();

    public bool IsOwn
    {
        get { return currentLevel > -1; }
    }

    /// <summary>
    /// Null while the pet is not owned.
    /// </summary>
    public PetLevelInfor CurrentLevelInfor
    {
        get
        {
            if (currentLevel < 0 || currentLevel >= LevelInfos.Count)
            {
                return null;
            }

            return LevelInfos[currentLevel];
        }
    }

    /// <summary>
    /// Null at the top level.
    /// </summary>
    public PetLevelInfor NextLevelInfor
    {
        get
        {
            if (currentLevel + 1 < 0 || currentLevel + 1 >= LevelInfos.Count)
            {
                return null;
            }

            return LevelInfos[currentLevel + 1];
        }
    }

    /// <summary>
    /// Materials for crafting while the pet is not owned, for feeding it afterwards.
    /// </summary>
    public MaterialCraftInfo MaterialNeedNext
    {
        get { return currentLevel < 0 ? UnlockMaterial : UpgradeMaterial; }
    }

    /// <summary>
    /// How the pet attacks: that of the highest form it has reached.
    /// </summary>
    public int GetKindAttack
    {
        get
        {
            var skin = GetMaxSkinReach();
            return skin != null ? skin.AttackKind : 0;
        }
    }

    /// <summary>
    /// The reached form with the highest UnlockLevel; the first form while none is reached.
    /// </summary>
    public PetSkin GetMaxSkinReach()
    {
        PetSkin reached = null;
        foreach (var skin in ListSkin)
        {
            if (skin.UnlockLevel <= currentLevel && (reached == null || skin.UnlockLevel > reached.UnlockLevel))
            {
                reached = skin;
            }
        }

        if (reached == null && ListSkin.Count > 0)
        {
            reached = ListSkin[0];
        }

        return reached;
    }

    public bool IsOwnSkin(int skinId)
    {
        var skin = ListSkin.Find(s => s.ID == skinId);
        return IsOwn && skin != null && skin.UnlockLevel <= currentLevel;
    }
}
