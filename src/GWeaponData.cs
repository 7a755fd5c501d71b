/*
 * Weapon table asset holding each weapon's levels, unlock and upgrade materials and crafting
 * settings, plus fifteen configured passive entries. Ownership lives in currentLevel, a zero-based
 * index into LevelInfors in which -1 means not owned; the reset methods, the count helpers and
 * most WeaponInfor methods read that value. WeaponInfor checks craftability against the materials
 * held by DataManager and measures crafting time from start stamps saved in PrefData. Passives are
 * found by WeaponPassiveType or by weapon ID, and each passive picks its value tier from its
 * weapon's level, which it looks up again through DataManager.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[CreateAssetMenu(fileName = "WeaponData", menuName = "GameData/WeaponData", order = 1)]
public class GWeaponData : ScriptableObject
{
    /// <summary>
    /// One instance per passive class; both GetPassiveWeapon overloads hand back these fields, so a
    /// change made to a returned passive changes the object held in this field.
    /// </summary>
    public BasicOneData BasicOneData;
    public TrinityPowerData TrinityPowerData;
    public SharpBladeData SharpBladeData;
    public AttackingData AttackingData;
    public BiggerOneData BiggerOneData;
    public GoldenBoomerangData GoldenBoomerangData;
    public BurnItAllData BurnItAllData;
    public FreezeData FreezeData;
    public CritBoyData CritBoyData;
    public GreedSwordData GreedSwordData;
    public WarmogData WarmogData;
    public DeathScytheData DeathScytheData;
    public ChristmasGiftData ChristmasGiftData;
    public BigHammerData BigHammerData;
    public AmazingBoardData AmazingBoardData;
    public List<PassiveWeaponDataBase> ListPassive;
    public List<WeaponInfor> Datas = new List<WeaponInfor>();
    public int CostResetPassive = 10000;

    /// <summary>
    /// Weapons 1 and 6 go back to level 0, owned, and every other weapon goes to -1, not owned; an
    /// empty or null list is left alone.
    /// </summary>
    public void ResetCurrentLevel()
    {
        if (Datas == null || Datas.Count == 0)
        {
            return;
        }

        foreach (WeaponInfor wp in Datas)
        {
            if (wp.n_Id == 1 || wp.n_Id == 6)
            {
                wp.currentLevel = 0;
            }
            else
            {
                wp.currentLevel = -1;
            }
        }
    }

    /// <summary>
    /// Refills Datas from the asset at Resources path Data/WeaponData, then applies the same level
    /// rule as ResetCurrentLevel.
    /// </summary>
    public void ResetToBaseData()
    {
        var infos = Resources.Load<GWeaponData>("Data/WeaponData");
        Datas.Clear();

        foreach (var info in infos.Datas)
        {
            // Adds the loaded WeaponInfor objects themselves, so the level reset below also
            // changes them inside the loaded asset.
            Datas.Add(info);
        }

        foreach (WeaponInfor wp in Datas)
        {
            if (wp.n_Id == 1 || wp.n_Id == 6)
            {
                wp.currentLevel = 0;
            }
            else
            {
                wp.currentLevel = -1;   // level -1 == unavailable
            }
        }
    }

    /// <summary>
    /// ID 0 is treated as no weapon and returns null; otherwise the result is the first entry with
    /// that n_Id, or null.
    /// </summary>
    public WeaponInfor GetWeapon(int ID)
    {
        if (ID == 0 || Datas.Count == 0)
        {
            return null;
        }

        return Datas.Find(x => x.n_Id == ID);
    }

    /// <summary>
    /// Counts owned weapons except weapon 1, while weapon 6 counts when owned: levels 0, 0, 2 and
    /// -1 for weapons 1, 6, 3 and 4 give 2.
    /// </summary>
    public int GetTotalCraftTimes()
    {
        var count = 0;
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].currentLevel >= 0 && Datas[i].n_Id != 1)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Sums the levels above 0, so each upgrade past level 0 adds one: levels 0, 2, 3 and -1 give
    /// 5.
    /// </summary>
    public int GetTotalUpgradeTimes()
    {
        var count = 0;
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].currentLevel > 0)
            {
                count += Datas[i].currentLevel;
            }
        }

        return count;
    }

    /// <summary>
    /// Counts weapons at level 1 or above; with Getlv5Weapons and Getlv8Weapons the thresholds 1, 4
    /// and 7 sit one below the numbers in the names and match the tier borders in
    /// GetPassiveViaLevel.
    /// </summary>
    public int Getlv2Weapons()
    {
        int count = 0;

        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].currentLevel >= 1)
            {
                count++;
            }
        }

        return count;
    }

    public int Getlv5Weapons()
    {
        int count = 0;

        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].currentLevel >= 4)
            {
                count++;
            }
        }

        return count;
    }

    public int Getlv8Weapons()
    {
        int count = 0;

        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].currentLevel >= 7)
            {
                count++;
            }
        }

        return count;
    }

    public void Sort()
    {
    }

    /// <summary>
    /// Resolves the type by the name "&lt;passiveType&gt;Data", creates a throwaway instance only
    /// to test its class, then returns the matching field. Passive classes lack parameterless
    /// constructors, so the instance is made without running one.
    /// </summary>
    public PassiveWeaponDataBase GetPassiveWeapon(WeaponPassiveType passiveType)
    {
        // The enum name plus Data must equal a class name here; Type.GetType with a bare,
        // unqualified name looks only in the calling assembly and mscorlib, and gives null
        // otherwise.
        string className = $"{passiveType}Data";

        Type type = Type.GetType(className);
        if (type != null)
        {
            object instanceOfMyType = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);

            {
                // None of the passive classes derives from another, so at most one of these casts
                // succeeds; the method returns this asset's field of that class, never the
                // throwaway instance.
                var passiveWeaponStructure = instanceOfMyType as BasicOneData;
                if (passiveWeaponStructure != null)
                {
                    return BasicOneData;
                }
            }

            {
                var passiveWeaponStructure = instanceOfMyType as TrinityPowerData;
                if (passiveWeaponStructure != null)
                {
                    return TrinityPowerData;
                }
            }

            {
                var passiveWeaponStructure = instanceOfMyType as SharpBladeData;
                if (passiveWeaponStructure != null)
                {
                    return SharpBladeData;
                }
            }

            {
                var passiveWeaponStructure = instanceOfMyType as AttackingData;
                if (passiveWeaponStructure != null)
                {
                    return AttackingData;
                }
            }

            {
                var passiveWeaponStructure = instanceOfMyType as BiggerOneData;
                if (passiveWeaponStructure != null)
                {
                    return BiggerOneData;
                }
            }

            {
                var passiveWeaponStructure = instanceOfMyType as GoldenBoomerangData;
                if (passiveWeaponStructure != null)
                {
                    return GoldenBoomerangData;
                }
            }

            {
                var passiveWeaponStructure = instanceOfMyType as BurnItAllData;
                if (passiveWeaponStructure != null)
                {
                    return BurnItAllData;
                }
            }

            {
                var passiveWeaponStructure = instanceOfMyType as FreezeData;
                if (passiveWeaponStructure != null)
                {
                    return FreezeData;
                }
            }

            {
                var passiveWeaponStructure = instanceOfMyType as CritBoyData;
                if (passiveWeaponStructure != null)
                {
                    return CritBoyData;
                }
            }

            {
                var passiveWeaponStructure = instanceOfMyType as GreedSwordData;
                if (passiveWeaponStructure != null)
                {
                    return GreedSwordData;
                }
            }

            {
                var passiveWeaponStructure = instanceOfMyType as WarmogData;
                if (passiveWeaponStructure != null)
                {
                    return WarmogData;
                }
            }

            {
                var passiveWeaponStructure = instanceOfMyType as DeathScytheData;
                if (passiveWeaponStructure != null)
                {
                    return DeathScytheData;
                }
            }

            {
                var passiveWeaponStructure = instanceOfMyType as ChristmasGiftData;
                if (passiveWeaponStructure != null)
                {
                    return ChristmasGiftData;
                }
            }

            {
                var passiveWeaponStructure = instanceOfMyType as BigHammerData;
                if (passiveWeaponStructure != null)
                {
                    return BigHammerData;
                }
            }

            {
                var passiveWeaponStructure = instanceOfMyType as AmazingBoardData;
                if (passiveWeaponStructure != null)
                {
                    return AmazingBoardData;
                }
            }
        }
        // Reached when the name does not resolve, or resolves to a class outside the fifteen
        // listed.
        return null;
    }

    /// <summary>
    /// Tests each passive field's InitialID in a fixed order and returns the first match, so if two
    /// passives share an ID the earlier field wins; no match gives null.
    /// </summary>
    public PassiveWeaponDataBase GetPassiveWeapon(int ID)
    {
        if (BasicOneData.InitialID == ID)
        {
            return BasicOneData;
        }

        if (TrinityPowerData.InitialID == ID)
        {
            return TrinityPowerData;
        }

        if (SharpBladeData.InitialID == ID)
        {
            return SharpBladeData;
        }

        if (AttackingData.InitialID == ID)
        {
            return AttackingData;
        }

        if (BiggerOneData.InitialID == ID)
        {
            return BiggerOneData;
        }

        if (GoldenBoomerangData.InitialID == ID)
        {
            return GoldenBoomerangData;
        }

        if (BurnItAllData.InitialID == ID)
        {
            return BurnItAllData;
        }

        if (FreezeData.InitialID == ID)
        {
            return FreezeData;
        }

        if (CritBoyData.InitialID == ID)
        {
            return CritBoyData;
        }

        if (GreedSwordData.InitialID == ID)
        {
            return GreedSwordData;
        }

        if (WarmogData.InitialID == ID)
        {
            return WarmogData;
        }

        if (DeathScytheData.InitialID == ID)
        {
            return DeathScytheData;
        }

        if (ChristmasGiftData.InitialID == ID)
        {
            return ChristmasGiftData;
        }

        if (BigHammerData.InitialID == ID)
        {
            return BigHammerData;
        }

        if (AmazingBoardData.InitialID == ID)
        {
            return AmazingBoardData;
        }

        return null;
    }

    public WeaponPassiveType GetPassiveType(int ID)
    {
        // ID must match some passive's InitialID; otherwise passiveWeapon is null and reading Type
        // throws NullReferenceException.
        var passiveWeapon = GetPassiveWeapon(ID);
        return passiveWeapon.Type;
    }
}

/// <summary>
/// Up to three ingredient ids, each with the amount needed; the craft and upgrade checks require
/// every amount to be held.
/// </summary>
[Serializable]
public class MaterialCraftInfo
{
    public string FirstMatId;
    public int FirstMatQuantity;
    public string SecondMatId;
    public int SecondMatQuantity;
    public string ThirdMatId;
    public int ThirdMatQuantity;
}

[Serializable]
public class WeaponSimpleInfo
{
    public int ID;
    public int SkinID;
    public int CurrentLevel;
}

[Serializable]
public class WeaponBaseInfo
{
    public int n_Id;
    public string Id;
    public string Name;
    /// <summary>
    /// Zero-based index into LevelInfors; -1 marks a weapon not yet owned, which IsOwn and the
    /// level helpers test.
    /// </summary>
    public int currentLevel = -1;
}

/// <summary>
/// One weapon's full definition plus its per-player state: ownership level, chosen skin, and
/// crafting timing read from PrefData by n_Id.
/// </summary>
[Serializable]
public class WeaponInfor : WeaponBaseInfo
{
    public WeaponType Type;
    /// <summary>
    /// Opened must be true for both CheckCraftable and CheckUpgradable to pass.
    /// </summary>
    public bool Opened;
    public List<WeaponLevelInfor> LevelInfors = new List<WeaponLevelInfor>();
    public WeaponUnlockType UnlockType;
    public int UnlockZone;
    public float CraftDuration;
    public int GemToSkip;
    public WeaponSkillInfo SkillInfo;
    public BuffDebuffInfor BuffInfor;
    public MaterialCraftInfo UnlockMaterial;
    public MaterialCraftInfo UpgradeMaterial;
    public float AttackRange;
    public bool ShowDetail;
    public SMEventType EventType;

    public List<WeaponSkin> ListWeaponSkin;
    /// <summary>
    /// Starts at 1 and is corrected only when the CurrentSkinId getter reads it.
    /// </summary>
    private int currentSkinID = 1;
    public int CurrentSkinId
    {
        get
        {
            // If the stored id names no skin, or a skin not owned, the getter falls back to the
            // first skin's id and stores it, so ListWeaponSkin must hold at least one skin; a
            // stored id 3 for an unowned skin becomes ListWeaponSkin[0].Id.
            var skin = ListWeaponSkin.Find(x => x.Id == currentSkinID);
            if (skin == null || skin.IsOwn == false)
            {
                currentSkinID = ListWeaponSkin[0].Id;
            }
            return currentSkinID;
        }
        set { currentSkinID = value; }
    }

    public bool IsOwn
    {
        get
        {
            return currentLevel > -1;
        }
    }

    /// <summary>
    /// Takes the current level: -1 needs UnlockMaterial, the last index needs nothing and gives
    /// null, and anything else needs UpgradeMaterial; with 8 levels, 7 gives null and 3 gives
    /// UpgradeMaterial.
    /// </summary>
    public MaterialCraftInfo GetNextLevelMaterialNeed(int level)
    {
        if (level == LevelInfors.Count - 1)
        {
            return null;
        }

        return level == -1 ? UnlockMaterial : UpgradeMaterial;
    }

    /// <summary>
    /// Takes the target level instead: 0, the unlock, needs UnlockMaterial, levels 1 up to
    /// LevelInfors.Count - 1 need UpgradeMaterial, and anything past that gives null.
    /// </summary>
    public MaterialCraftInfo GetMaterialNeed(int level)
    {
        if (level >= LevelInfors.Count)
        {
            return null;
        }

        return level == 0 ? UnlockMaterial : UpgradeMaterial;
    }

    /// <summary>
    /// Unlike the two above, this has no null case for the last level; it picks only by whether the
    /// weapon is owned.
    /// </summary>
    public MaterialCraftInfo GetCurrentMaterialNeed()
    {
        return currentLevel <= -1 ? UnlockMaterial : UpgradeMaterial;
    }

    /// <summary>
    /// An unowned weapon at -1 has no level entry and gets null.
    /// </summary>
    public WeaponLevelInfor GetCurrentLevelInfor()
    {
        if (currentLevel == -1)
        {
            return null;
        }

        return LevelInfors[currentLevel];
    }

    /// <summary>
    /// From -1 this returns the first level, the unlock target; at the last index there is no next
    /// level and the result is null.
    /// </summary>
    public WeaponLevelInfor GetNextLevelInfor()
    {
        if (currentLevel < LevelInfors.Count - 1)
        {
            return LevelInfors[currentLevel + 1];
        }

        return null;
    }

    /// <summary>
    /// Copies identity, stats and display fields but keeps this object's currentLevel, Opened,
    /// unlock data, crafting settings, materials and skins; afterwards LevelInfors is the same list
    /// object as the source's, not a copy.
    /// </summary>
    public void CloneWithoutCurrentLevel(WeaponInfor weapon)
    {
        n_Id = weapon.n_Id;
        Id = weapon.Id;
        Name = weapon.Name;
        Type = weapon.Type;
        SkillInfo = weapon.SkillInfo;
        BuffInfor = weapon.BuffInfor;
        AttackRange = weapon.AttackRange;
        LevelInfors = weapon.LevelInfors;
        ShowDetail = weapon.ShowDetail;
        EventType = weapon.EventType;
    }

    /// <summary>
    /// The gem cost shrinks in proportion to the crafting time left, rounded up.
    /// </summary>
    public int GetGemRemainToSkip()
    {
        var second = GetTimeFromCraftingToNow();
        if (second > CraftDuration)
        {
            return 0;
        }
        // With CraftDuration 600, 150 seconds elapsed and GemToSkip 10: 450 / 600 * 10 = 7.5,
        // rounded up to 8. At exactly the full duration the formula itself gives 0.
        return Mathf.CeilToInt((CraftDuration - second) / CraftDuration * GemToSkip);
    }

    public MaterialInfor GetMaterial(string id)
    {
        // Looks up the shared material table through DataManager rather than this weapon's data;
        // null when no material has that id.
        return DataManager.instance.MaterialBaseData.Datas.Find(m => m.Id == id);
    }

    public float GetDamage(bool crit = false)
    {
        // A weapon below level 0 is unowned and deals no damage.
        if (currentLevel < 0)
        {
            return 0;
        }

        // Crit always deals DmgMax; a normal hit rolls DmgMin to DmgMax, both included, as the int
        // Random.Range excludes its upper bound.
        return crit ? LevelInfors[currentLevel].DmgMax :
            UnityEngine.Random.Range(LevelInfors[currentLevel].DmgMin, LevelInfors[currentLevel].DmgMax + 1);
    }

    public float GetDamageMax()
    {
        if (currentLevel < 0)
        {
            return 0;
        }

        // Adds PrefData.DmgExtraPet on top of the level's DmgMax; GetDamage does not add it.
        return (float)LevelInfors[currentLevel].DmgMax + PrefData.DmgExtraPet;
    }

    public Dictionary<CoinType, int> GetBonusCoin(int level = 0)
    {
        var res = new Dictionary<CoinType, int>();
        // level is one-based here, so 3 reads LevelInfors[2], while the default 0 reads the entry
        // at currentLevel.
        string coinString = LevelInfors[level > 0 ? level - 1 : currentLevel].GoldRate;

        // GoldRate is a coin letter joined to an amount; an empty string means no bonus and gives
        // an empty dictionary.
        if (coinString.Equals(string.Empty))
        {
            return res;
        }

        // Letters are tried in the order B, S, G and only the first one found is used, after every
        // copy of that letter is stripped: "S25" gives SILVER 25, and text with none of the
        // letters gives an empty result.
        if (coinString.Contains("B"))
        {
            res.Add(CoinType.BRONZE, int.Parse(coinString.Replace("B", string.Empty)));
        }
        else if (coinString.Contains("S"))
        {
            res.Add(CoinType.SILVER, int.Parse(coinString.Replace("S", string.Empty)));
        }
        else if (coinString.Contains("G"))
        {
            res.Add(CoinType.GOLD, int.Parse(coinString.Replace("G", string.Empty)));
        }

        return res;
    }

    /// <summary>
    /// Requires an owned weapon, because currentLevel indexes LevelInfors directly; negative
    /// LifeSteal values count as 0.
    /// </summary>
    public float GetBloodRate()
    {
        int res = LevelInfors[currentLevel].LifeSteal;

        return res < 0 ? 0 : res;
    }

    /// <summary>
    /// Same rule as GetBloodRate, applied to Range.
    /// </summary>
    public int GetTile()
    {
        int res = LevelInfors[currentLevel].Range;

        return res < 0 ? 0 : res;
    }

    public bool CheckCraftable()
    {
        // && binds tighter than ||: weapon 1 is never craftable, weapon 6 only in Tutorial mode.
        if (n_Id == 1 || n_Id == 6 && GameManager.Instance.gameMode != GameMode.Tutorial ||
            Opened == false || UnlockType == WeaponUnlockType.ComingSoon)
        {
            return false;
        }

        var mat = UnlockMaterial;

        // Every one of the three UnlockMaterial amounts, as counted by DataManager, must be held
        // for crafting to proceed.
        if (DataManager.instance.GetOwnedMaterialCount(mat.FirstMatId) < mat.FirstMatQuantity ||
            DataManager.instance.GetOwnedMaterialCount(mat.SecondMatId) < mat.SecondMatQuantity ||
            DataManager.instance.GetOwnedMaterialCount(mat.ThirdMatId) < mat.ThirdMatQuantity)
        {
            return false;
        }

        return true;
    }

    public bool CheckUpgradable()
    {
        if (Opened == false || UnlockType == WeaponUnlockType.ComingSoon)
        {
            return false;
        }

        // Only owned weapons below their last level can upgrade.
        if (currentLevel < 0 || currentLevel >= LevelInfors.Count - 1)
        {
            return false;
        }

        // Level 7 is a hard cap: with ten levels defined, a weapon at 7 still cannot upgrade.
        if (currentLevel >= 7)
        {
            return false;
        }

        // Same three-ingredient check as crafting, against UpgradeMaterial.
        var mat = UpgradeMaterial;

        if (DataManager.instance.GetOwnedMaterialCount(mat.FirstMatId) < mat.FirstMatQuantity ||
            DataManager.instance.GetOwnedMaterialCount(mat.SecondMatId) < mat.SecondMatQuantity ||
            DataManager.instance.GetOwnedMaterialCount(mat.ThirdMatId) < mat.ThirdMatQuantity)
        {
            return false;
        }

        return true;
    }

    public int GetTimeFromCraftingToNow()
    {
        // Elapsed time is the current Unix time minus the start stamp saved in PrefData under this
        // weapon's n_Id.
        return Utilities.GetCurrentUnixTime() - PrefData.GetWeaponCrafting(n_Id);
    }

    /// <summary>
    /// Records count + 1 as the number of reductions and moves the saved start stamp back by
    /// reduceTime, which adds reduceTime to the elapsed time: a stamp of 1000 and reduceTime 60
    /// leave 940.
    /// </summary>
    public void DecreaseCraftingTime(int reduceTime, int count)
    {
        PrefData.SetWeaponCraftingReduceTimes(n_Id, count + 1);
        PrefData.SetWeaponCrafting(n_Id, PrefData.GetWeaponCrafting(n_Id) - reduceTime);
    }
}

/// <summary>
/// Stats for one level of a weapon; LevelInfors holds one of these per level, indexed by
/// currentLevel.
/// </summary>
[Serializable]
public class WeaponLevelInfor
{
    public int DmgMin;
    public int DmgMax;
    public int ExtraHP;
    public int CritPercent;
    public int DmgCrit;
    public int NeededTime;
    public int Cost;
    public int SuccessRate;
    public int Range;
    public int CoolDown;
    public int LifeSteal;    // specific value
    /// <summary>
    /// Parsed by GetBonusCoin as a B, S or G letter plus a number, or empty for no bonus.
    /// </summary>
    public string GoldRate; // Specific value
}

[Serializable]
public class MaterialAmount
{
    public List<int> ListAmount;
}

/// <summary>
/// Data shared by every weapon passive: InitialID is the id of the weapon it belongs to, and
/// PassiveLevel holds one value per tier.
/// </summary>
[Serializable]
public class PassiveWeaponDataBase
{
    public int InitialID;
    public string ImgName;
    public string Name;
    public WeaponPassiveType Type;
    public string Description;
    public List<float> PassiveLevel;
    public bool IsExceptBoss;

    public PassiveWeaponDataBase(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, bool isExceptBoss)
    {
        InitialID = initialId;
        ImgName = imgName;
        Name = name;
        Type = type;
        Description = description;
        PassiveLevel = passiveLevel;
        IsExceptBoss = isExceptBoss;
    }

    public PassiveWeaponDataBase()
    {
    }

    public float GetPassiveValue(int index)
    {
        // An index past the end of PassiveLevel gives 0 rather than throwing.
        if (index > PassiveLevel.Count - 1)
        {
            return 0;
        }

        return PassiveLevel[index];
    }

    public float? GetPassiveViaLevel()
    {
        // Reads the current level of the weapon whose id is InitialID.
        var weaponLevel = DataManager.instance.GetWeapon(InitialID).currentLevel;

        // Level -1 or 0 gives null, so a passive takes effect only from level 1.
        if (weaponLevel < 1)
        {
            return null;
        }

        // Levels 1 to 3 use tier 0, 4 to 6 tier 1, and 7 or more tier 2; level 5 reads
        // PassiveLevel[1].
        if (weaponLevel >= 1 && weaponLevel < 4)
        {
            return GetPassiveValue(0);
        }

        if (weaponLevel >= 4 && weaponLevel < 7)
        {
            return GetPassiveValue(1);
        }

        return GetPassiveValue(2);
    }
}

/// <summary>
/// Each passive subclass only adds its own tuning fields and forwards the shared ones to the base
/// constructor.
/// </summary>
[Serializable]
public class BasicOneData : PassiveWeaponDataBase
{
    public int TimeCoolDown;
    public int Duration;

    public BasicOneData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, int timeCoolDown, int duration, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
        TimeCoolDown = timeCoolDown;
        Duration = duration;
    }
}

[Serializable]
public class TrinityPowerData : PassiveWeaponDataBase
{
    public int BonusDmgPercent;
    public TrinityPowerData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, int bonusDmgPercent, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
        BonusDmgPercent = bonusDmgPercent;
    }
}

[Serializable]
public class SharpBladeData : PassiveWeaponDataBase
{
    public int DivisorHP;
    public SharpBladeData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, int divisorHp, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
        DivisorHP = divisorHp;
    }
}

[Serializable]
public class AttackingData : PassiveWeaponDataBase
{
    public int Rate;
    public int MaxStacks;
    public int TimeRecount;

    public AttackingData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, int rate, int maxStacks, int timeRecount, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
        Rate = rate;
        MaxStacks = maxStacks;
        TimeRecount = timeRecount;
    }
}

[Serializable]
public class BiggerOneData : PassiveWeaponDataBase
{
    public int Rate;

    public BiggerOneData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, int rate, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
        Rate = rate;
    }
}

[Serializable]
public class GoldenBoomerangData : PassiveWeaponDataBase
{
    public GoldenBoomerangData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
    }
}

[Serializable]
public class BurnItAllData : PassiveWeaponDataBase
{
    public int BurnChance;
    public int Duration;

    public BurnItAllData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, int burnChance, int duration, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
        BurnChance = burnChance;
        Duration = duration;
    }
}

[Serializable]
public class FreezeData : PassiveWeaponDataBase
{
    public int Duration;

    public FreezeData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, int duration, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
        Duration = duration;
    }
}

[Serializable]
public class CritBoyData : PassiveWeaponDataBase
{
    public CritBoyData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
    }
}

[Serializable]
public class GreedSwordData : PassiveWeaponDataBase
{
    public int StealPercent;
    public GreedSwordData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, int stealPercent, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
        StealPercent = stealPercent;
    }
}

[Serializable]
public class WarmogData : PassiveWeaponDataBase
{
    public int ImmortalTimes;
    public int HpRemain;
    /// <summary>
    /// Takes hpRemain before immortalTimes, while the fields are declared in the opposite order.
    /// </summary>
    public WarmogData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, int hpRemain, int immortalTimes, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
        ImmortalTimes = immortalTimes;
        HpRemain = hpRemain;
    }
}

[Serializable]
public class DeathScytheData : PassiveWeaponDataBase
{
    public DeathScytheData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
    }
}

[Serializable]
public
    class ChristmasGiftData : PassiveWeaponDataBase
{
    public ChristmasGiftData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
    }
}

[Serializable]
public
    class BigHammerData : PassiveWeaponDataBase
{
    public BigHammerData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
    }
}

[Serializable]
public class AmazingBoardData : PassiveWeaponDataBase
{
    public int Chance;
    public AmazingBoardData(int initialId, string imgName, string name, string description, WeaponPassiveType type,
        List<float> passiveLevel, int chance, bool isExceptBoss) :
        base(initialId, imgName, name, description, type, passiveLevel, isExceptBoss)
    {
        Chance = chance;
    }
}
