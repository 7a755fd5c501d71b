/*
 * Keeps the player's state as separate keys in ObscuredPrefs: coin and gem balances, the three
 * Spells counters, chosen weapons, character and pet, serialized ownership strings, stage
 * progress, special-map tickets, crafting timers and achievement counters. NoAds, owned packs and
 * daily-reward data go through SercurePlayerPrefs instead. Composite keys are built with the
 * "{0}_{1}" format or by joining a prefix and an id. Balances change only through the Update
 * methods, which clamp at zero and raise EventDispatcher events. SaveLocalToCloud copies these
 * keys into a cloud UserData snapshot, and SyncCloudToLocal writes such a snapshot back,
 * overwriting only keys whose cloud value is not a default.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Sydelio;
using Sydelio.Common;
using Sydelio.SwordMan;
using Sydelio.SwordMan.UI;
using UnityEngine;

/// <summary>
/// All members that read or write storage are static, so the key constants below decide which
/// entries every caller shares.
/// </summary>
public class PrefData
{
    /// <summary>
    /// Achievement Key
    /// </summary>
    public class AchievementKey
    {
        public const string PassedAchievements = "PassedAchievements";

        public const string OpenTimes = "OPEN_TIMES";

        public const string MiniModeClearTimes = "CLEAR_M_TIMES";
        public const string MiniModePlayedTimes = "PLAY_M_TIMES";

        public const string StoryClearTimes = "CLEAR_S_TIMES";
        public const string StoryNoKillingClearTimes = "CLEAR_S_K_TIMES";
        public const string StoryNoTakingDamageClearTimes = "CLEAR_S_D_TIMES";
        public const string StoryNoCollectClearTimes = "CLEAR_S_C_TIMES";

        public const string PlayerMaxHPTimes = "PLAYER_MAX_HP_TIME";
        public const string PlayerJumpTimes = "JUMP_TIMES";
        public const string PlayerAirJumpTimes = "AIR_J_TIMES";

        public const string PlayerOneHit1Times = "1_HIT_1_KILL";
        public const string PlayerOneHit7Times = "1_HIT_7_KILL";
        public const string PlayerOneHit14Times = "1_HIT_14_KILL";

        // use pref
        public const string UseCoinPref = "USE_COIN_VALUE";
        public const string UseCoinShopPref = "USE_COIN_VALUE_SH";
        public const string UseGemShopPref = "USE_GEM_VALUE_SH";
        public const string UseIAPTimes = "USE_IAP_SH";
    }

    /// <summary>
    /// Private key names for every other stored entry. Some are complete keys, and some are
    /// prefixes or suffixes that get joined to an id.
    /// </summary>
    private class Key
    {
        public const string Coin = "coin";
        public const string Gem = "Gem";

        public const string SpellsSword = "SpellsSword";
        public const string SpellsHero = "SpellsHero";
        public const string SpellsPet = "SpellsPet";

        public const string Inventory = "INVENTORY";

        public const string CharacterData = "CharacterData";

        public const string PetData = "PetData";
        public const string CurrentPet = "CurrentPet";
        public const string HpExtraPet = "HpExtraPet";
        public const string CritPercentExtraPet = "CritPercentExtraPet";
        public const string DmgCritExtraPet = "DmgCritExtraPet";
        public const string DmgExtraPet = "DmgExtraPet";

        public const string CurrentCharacter = "CurrentCharacter";

        public const string SkinData = "SKIN_DATA";

        public const string CurrentSkin = "PlayerSkin";

        public const string Sword1 = "sword1";
        public const string Sword2 = "sword2";

        public const string WeaponData = "WEAPON";

        /// <summary>
        /// Used as a suffix after a numeric weapon id, with no separator added, so weapon 12 is
        /// stored under "12_WEAPON_CRAFTING".
        /// </summary>
        public const string WeaponCarfting = "_WEAPON_CRAFTING";

        public const string WeaponCraftingReduceTimes = "WEAPON_CRAFTING_REDUCE_TIMES";

        public const string GivePlaySpecialMapTimes = "GIVE_PLAY_SPECIALMAP_COUNT";
        public const string PurchaseSpecialMapTimes = "PURCHASE_TICKET_SPECIALMAP_COUNT";
        public const string PurchaseSpecialMapTimesToday = "PURCHASE_TICKET_SPECIALMAP_COUNT_TODAY";

        public const string UnlockedZone = "UnlockedZone";
        public const string UnlockedLevel = "UnlockedLevel";

        public const string CurrentSelectedZone = "CurrentSelectedZone";
        public const string CurrentZoneLevel = "CurrentZoneLevel";
        /// <summary>
        /// MapMission_ and MapSelection_ are prefixes with the index appended, so mission 3 is
        /// stored under "MapMission_3".
        /// </summary>
        public const string MapMission = "MapMission_";
        public const string MapSelection = "MapSelection_";

        // iap
        public const string NoAds = "NO_ADS";
        public const string OwnedPack = "OwnedPack";

        public const string ImmortalMode = "IMMORTAL_MODE";

        public const string PlayedTutorial = "PLAYED_TUTORIAL";

        public const string RatePopupDone = "RATE_POPUP_DONE";

        public const string DataVersion = "DATA_VERSION";

        public const string GiftVersion082 = "GIFT_VERSION_082";

        public const string UnReadMail = "UnReadMail";
        public const string MailBoxCached = "MailBoxCached";
        public const string PushedTriggers = "PushedTriggers";

        public const string DailyRewardChecked = "DAILY_REWARD_CHECKED";
        public const string DailyRewardCheckinDate = "DAILY_REWARD_CHECKIN_DATE";

        public const string FreeChestTime = "FREE_CHEST_TIMER";

        public const string ListPassiveWeapon = "ListPassiveWeapon";
        public const string ListPassiveCharacter = "ListPassiveCharacter";
        public const string ListPassivePet = "ListPassivePet";
        public const string ListSkinWeapon = "ListSkinWeapon";
        public const string ListSkinCharacter = "ListSkinCharacter";
        public const string ListSkinPet = "ListSkinPet";

        public const string LastOpenTime = "LAST_OPEN_TIME";
    }

    /// <summary>
    /// Composite key pattern. For example, achievement key "JUMP_TIMES" with index 2 becomes
    /// "JUMP_TIMES_2".
    /// </summary>
    private const string format = "{0}_{1}";

    private Sydelio.CloudData.UserData userData;

    /// <summary>
    /// Returns whether one tier of an achievement is passed. Each tier is a separate bool key built
    /// from the counter key and the tier id, and it reads false until SetPassedAchievement writes
    /// it.
    /// </summary>
    public static bool IsPassedAchievement(string achievementKey, int idx)
    {
        var key = String.Format(format, achievementKey, idx);
        return ObscuredPrefs.GetBool(key);
    }

    /// <summary>
    /// Writes the tier flag under the same "{key}_{idx}" name that IsPassedAchievement reads.
    /// SyncCloudToLocal uses this to restore passed tiers.
    /// </summary>
    public static void SetPassedAchievement(string key, int idx, bool pass)
    {
        var k = String.Format(format, key, idx);
        ObscuredPrefs.SetBool(k, pass);
    }

    #region import-export

    public static int UseIAPTimes
    {
        get { return ObscuredPrefs.GetInt(AchievementKey.UseIAPTimes); }
        set { ObscuredPrefs.SetInt(AchievementKey.UseIAPTimes, value); }
    }


    /// <summary>
    /// Running total of coins spent. UpdateCoin adds the absolute value of every negative change to
    /// it. A missing, zero or negative stored value is written back as 0 and returned as 0, so
    /// after any read the key exists and holds no negative number.
    /// </summary>
    public static int UseCoinValuePref
    {
        get
        {
            var val = ObscuredPrefs.GetInt(AchievementKey.UseCoinPref);
            if (val > 0)
            {
                return val;
            }

            ObscuredPrefs.SetInt(AchievementKey.UseCoinPref, 0);
            return 0;
        }
        set { ObscuredPrefs.SetInt(AchievementKey.UseCoinPref, value); }
    }

    /// <summary>
    /// Counts coin spends made in the shop, one per call and not by amount. Like the getter above,
    /// it normalizes a non-positive value to a stored 0.
    /// </summary>
    public static int UseCoinShopPref
    {
        get
        {
            var val = ObscuredPrefs.GetInt(AchievementKey.UseCoinShopPref);
            if (val > 0)
            {
                return val;
            }

            ObscuredPrefs.SetInt(AchievementKey.UseCoinShopPref, 0);
            return 0;
        }
        set { ObscuredPrefs.SetInt(AchievementKey.UseCoinShopPref, value); }
    }

    /// <summary>
    /// Counts gem spends made in the shop, one per call, and normalizes a non-positive stored value
    /// to 0 the same way.
    /// </summary>
    public static int UseGemShopPref
    {
        get
        {
            var val = ObscuredPrefs.GetInt(AchievementKey.UseGemShopPref);
            if (val > 0)
            {
                return val;
            }

            ObscuredPrefs.SetInt(AchievementKey.UseGemShopPref, 0);
            return 0;
        }
        set { ObscuredPrefs.SetInt(AchievementKey.UseGemShopPref, value); }
    }


    /// <summary>
    /// Reads 1 when the key is absent. The setter stores the given value only if the key already
    /// exists; otherwise it stores 1. So on a fresh install the first assignment of, say, 5 saves
    /// 1, and only later assignments save the given number.
    /// </summary>
    public static int OpenTimes
    {
        get { return ObscuredPrefs.GetInt(AchievementKey.OpenTimes, 1); }
        set
        {
            if (ObscuredPrefs.HasKey(AchievementKey.OpenTimes))
            {
                ObscuredPrefs.SetInt(AchievementKey.OpenTimes, value);
            }
            else
            {
                ObscuredPrefs.SetInt(AchievementKey.OpenTimes, 1);
            }
        }
    }

    public static int PlayerJumpTimes
    {
        get { return ObscuredPrefs.GetInt(AchievementKey.PlayerJumpTimes); }
        set { ObscuredPrefs.SetInt(AchievementKey.PlayerJumpTimes, value); }
    }

    public static int PlayerAirJumpTimes
    {
        get { return ObscuredPrefs.GetInt(AchievementKey.PlayerAirJumpTimes); }
        set { ObscuredPrefs.SetInt(AchievementKey.PlayerAirJumpTimes, value); }
    }

    public static int PlayerOneHit1Times
    {
        get { return ObscuredPrefs.GetInt(AchievementKey.PlayerOneHit1Times); }
        set { ObscuredPrefs.SetInt(AchievementKey.PlayerOneHit1Times, value); }
    }

    public static int PlayerOneHit7Times
    {
        get { return ObscuredPrefs.GetInt(AchievementKey.PlayerOneHit7Times); }
        set { ObscuredPrefs.SetInt(AchievementKey.PlayerOneHit7Times, value); }
    }

    public static int PlayerOneHit14Times
    {
        get { return ObscuredPrefs.GetInt(AchievementKey.PlayerOneHit14Times); }
        set { ObscuredPrefs.SetInt(AchievementKey.PlayerOneHit14Times, value); }
    }

    public static int PlayerMaxHPTimes
    {
        get { return ObscuredPrefs.GetInt(AchievementKey.PlayerMaxHPTimes); }
        set { ObscuredPrefs.SetInt(AchievementKey.PlayerMaxHPTimes, value); }
    }

    public static int MiniModePlayedTimes
    {
        // The remaining counters default to 0 and are plain read-write wrappers. Their keys also
        // appear in the serialized achievement string that SaveLocalToCloud builds.
        get { return ObscuredPrefs.GetInt(AchievementKey.MiniModePlayedTimes, 0); }
        set { ObscuredPrefs.SetInt(AchievementKey.MiniModePlayedTimes, value); }
    }

    public static int MiniModeClearTimes
    {
        get { return ObscuredPrefs.GetInt(AchievementKey.MiniModeClearTimes, 0); }
        set { ObscuredPrefs.SetInt(AchievementKey.MiniModeClearTimes, value); }
    }

    public static int StoryClearTimes
    {
        get { return ObscuredPrefs.GetInt(AchievementKey.StoryClearTimes); }
        set { ObscuredPrefs.SetInt(AchievementKey.StoryClearTimes, value); }
    }
    
    public static int StoryNoCollectClearTimes
    {
        get { return ObscuredPrefs.GetInt(AchievementKey.StoryNoCollectClearTimes); }
        set { ObscuredPrefs.SetInt(AchievementKey.StoryNoCollectClearTimes, value); }
    }

    public static int StoryNoTakingDamageClearTimes
    {
        get { return ObscuredPrefs.GetInt(AchievementKey.StoryNoTakingDamageClearTimes); }
        set { ObscuredPrefs.SetInt(AchievementKey.StoryNoTakingDamageClearTimes, value); }
    }

    public static int StoryNoKillingClearTimes
    {
        get { return ObscuredPrefs.GetInt(AchievementKey.StoryNoKillingClearTimes); }
        set { ObscuredPrefs.SetInt(AchievementKey.StoryNoKillingClearTimes, value); }
    }

    #endregion

    #region SaveDataLocal

    /// <summary>
    /// Changes the coin balance by a signed delta. For a spend it also adds the amount to
    /// UseCoinValuePref and, in the shop, bumps UseCoinShopPref. The OnCoinChange event carries the
    /// delta, not the new total.
    /// </summary>
    public static void UpdateCoin(int value, bool inShop = false, bool dispatchEvent = true)
    {
        // The setter clamps at zero, but the spend total below still adds the full delta: with 10
        // coins, UpdateCoin(-30) leaves 0 coins and adds 30 to UseCoinValuePref.
        PrefData.CurrentCoin += value;
        if (value < 0)
        {
            UseCoinValuePref += Mathf.Abs(value);

            if (inShop)
            {
                UseCoinShopPref++;
                // Dispatched only for shop spends, so achievement listeners can re-check the shop
                // counter that was just incremented.
                EventDispatcher.Dispatch(EventKey.OnUpdateAchievement);
            }
        }

        if (dispatchEvent)
        {
            EventDispatcher.Dispatch(EventKey.OnCoinChange, value);
        }
    }

    /// <summary>
    /// The setter is private, so code outside this class changes coins only through UpdateCoin.
    /// Negative values are stored as 0.
    /// </summary>
    public static int CurrentCoin
    {
        private set
        {
            if (value < 0)
                value = 0;
            ObscuredPrefs.SetInt(Key.Coin, value);
        }
        get { return ObscuredPrefs.GetInt(Key.Coin); }
    }

    /// <summary>
    /// Same flow as UpdateCoin for gems, except that no running spend total is kept; only the
    /// per-purchase shop counter is updated.
    /// </summary>
    public static void UpdateGem(int value, bool inShop = false, bool dispatchEvent = true)
    {
        PrefData.CurrentGem += value;

        if (inShop && value < 0)
        {
            UseGemShopPref++;
            EventDispatcher.Dispatch(EventKey.OnUpdateAchievement);
        }

        if (dispatchEvent)
        {
            EventDispatcher.Dispatch(EventKey.OnGemChange, value);
        }
    }

    /// <summary>
    /// Private setter with the same zero clamp as CurrentCoin, so outside code changes gems only
    /// through UpdateGem.
    /// </summary>
    public static int CurrentGem
    {
        private set
        {
            if (value < 0)
                value = 0;
            ObscuredPrefs.SetInt(Key.Gem, value);
        }
        get { return ObscuredPrefs.GetInt(Key.Gem); }
    }

    /// <summary>
    /// Each Spells updater adds a signed delta to its own counter, which is clamped at zero by a
    /// private setter, and then optionally dispatches that counter's change event with the delta.
    /// </summary>
    public static void UpdateSpellsSword(int value, bool dispatchEvent = true)
    {
        PrefData.CurrentSpellsSword += value;

        if (dispatchEvent)
        {
            EventDispatcher.Dispatch(EventKey.OnSpellsSwordChange, value);
        }
    }

    public static int CurrentSpellsSword
    {
        private set
        {
            if (value < 0)
                value = 0;
            ObscuredPrefs.SetInt(Key.SpellsSword, value);
        }
        get { return ObscuredPrefs.GetInt(Key.SpellsSword); }
    }

    public static void UpdateSpellsHero(int value, bool dispatchEvent = true)
    {
        PrefData.CurrentSpellsHero += value;

        if (dispatchEvent)
        {
            EventDispatcher.Dispatch(EventKey.OnSpellsHeroChange, value);
        }
    }

    public static int CurrentSpellsHero
    {
        private set
        {
            if (value < 0)
                value = 0;
            ObscuredPrefs.SetInt(Key.SpellsHero, value);
        }
        get { return ObscuredPrefs.GetInt(Key.SpellsHero); }
    }

    public static void UpdateSpellsPet(int value, bool dispatchEvent = true)
    {
        PrefData.CurrentSpellsPet += value;

        if (dispatchEvent)
        {
            EventDispatcher.Dispatch(EventKey.OnSpellsPetChange, value);
        }
    }

    public static int CurrentSpellsPet
    {
        private set
        {
            if (value < 0)
                value = 0;
            ObscuredPrefs.SetInt(Key.SpellsPet, value);
        }
        get { return ObscuredPrefs.GetInt(Key.SpellsPet); }
    }

    /// <summary>
    /// Serialized inventory string. It reads as empty when never written and is copied to and from
    /// the cloud field MData.
    /// </summary>
    public static string OwnedMaterials
    {
        get { return ObscuredPrefs.GetString(Key.Inventory, string.Empty); }
        set { ObscuredPrefs.SetString(Key.Inventory, value); }
    }

    /// <summary>
    /// Defaults to 1 before any selection is stored.
    /// </summary>
    public static int CurrentCharacter
    {
        get { return ObscuredPrefs.GetInt(Key.CurrentCharacter, 1); }
        set { ObscuredPrefs.SetInt(Key.CurrentCharacter, value); }
    }

    /// <summary>
    /// True once CurrentCharacter has been written. It checks the CurrentCharacter key, not the
    /// CharacterData string.
    /// </summary>
    public static bool HasCharacterData
    {
        get { return ObscuredPrefs.HasKey(Key.CurrentCharacter); }
    }

    public static string OwnedCharacterData
    {
        get { return ObscuredPrefs.GetString(Key.CharacterData); }
        set { ObscuredPrefs.SetString(Key.CharacterData, value); }
    }

    public static int CurrentSword1
    {
        // Defaults of 1 and 6 for the two weapon slots. ResetAllData writes the same numbers back
        // explicitly after wiping storage.
        get { return ObscuredPrefs.GetInt(Key.Sword1, 1); }
        set { ObscuredPrefs.SetInt(Key.Sword1, value); }
    }

    public static int CurrentSword2
    {
        get { return ObscuredPrefs.GetInt(Key.Sword2, 6); }
        set { ObscuredPrefs.SetInt(Key.Sword2, value); }
    }

    public static bool HasWeaponData
    {
        get { return ObscuredPrefs.HasKey(Key.WeaponData); }
    }

    public static string OwnedWeaponData
    {
        get { return ObscuredPrefs.GetString(Key.WeaponData); }
        set { ObscuredPrefs.SetString(Key.WeaponData, value); }
    }

    /// <summary>
    /// Per-weapon counter stored under "WEAPON_CRAFTING_REDUCE_TIMES_{id}". It reads 0 when never
    /// set and is exported next to the crafting value.
    /// </summary>
    public static int GetWeaponCraftingReduceTimes(int nID)
    {
        return ObscuredPrefs.GetInt(String.Format(format, Key.WeaponCraftingReduceTimes, nID));
    }

    public static void SetWeaponCraftingReduceTimes(int nID, int value)
    {
        ObscuredPrefs.SetInt(String.Format(format, Key.WeaponCraftingReduceTimes, nID), value);
    }

    /// <summary>
    /// The crafting entry's existence is the signal used by SaveLocalToCloud to include a weapon's
    /// crafting data. DeleteWeaponCrafting removes it, and that drops the weapon from the export.
    /// </summary>
    public static bool HasWeaponCrafting(int id)
    {
        return ObscuredPrefs.HasKey(id + Key.WeaponCarfting);
    }

    public static int GetWeaponCrafting(int id)
    {
        return ObscuredPrefs.GetInt(id + Key.WeaponCarfting);
    }

    public static void SetWeaponCrafting(int id, int value)
    {
        ObscuredPrefs.SetInt(id + Key.WeaponCarfting, value);
    }

    public static void DeleteWeaponCrafting(int id)
    {
        ObscuredPrefs.DeleteKey(id + Key.WeaponCarfting);
    }

    /// <summary>
    /// Defaults to 0 when no pet is stored. SyncCloudToLocal overwrites it only with a non-zero
    /// cloud id.
    /// </summary>
    public static int CurrentPetID
    {
        get { return ObscuredPrefs.GetInt(Key.CurrentPet, 0); }
        set { ObscuredPrefs.SetInt(Key.CurrentPet, value); }
    }

    public static int HpExtraPet
    {
        get { return ObscuredPrefs.GetInt(Key.HpExtraPet, 0); }
        set { ObscuredPrefs.SetInt(Key.HpExtraPet, value); }
    }

    public static int CritPercentExtraPet
    {
        get { return ObscuredPrefs.GetInt(Key.CritPercentExtraPet, 0); }
        set { ObscuredPrefs.SetInt(Key.CritPercentExtraPet, value); }
    }

    public static int DmgCritExtraPet
    {
        get { return ObscuredPrefs.GetInt(Key.DmgCritExtraPet, 0); }
        set { ObscuredPrefs.SetInt(Key.DmgCritExtraPet, value); }
    }

    public static int DmgExtraPet
    {
        get { return ObscuredPrefs.GetInt(Key.DmgExtraPet, 0); }
        set { ObscuredPrefs.SetInt(Key.DmgExtraPet, value); }
    }

    public static bool HasPetData
    {
        get { return ObscuredPrefs.HasKey(Key.PetData); }
    }

    public static string OwnedPetData
    {
        get { return ObscuredPrefs.GetString(Key.PetData); }
        set { ObscuredPrefs.SetString(Key.PetData, value); }
    }


    /// <summary>
    /// The given key is used as the pref name with no prefix, so statue ids share the key space
    /// with every other entry.
    /// </summary>
    public static bool IsMageStatueUsed(string key)
    {
        return ObscuredPrefs.GetBool(key);
    }
    
    public static void SetMageStatueUsed(string key, bool value)
    {
       ObscuredPrefs.SetBool(key, value);
    }
    
    /// <summary>
    /// Reads 1 for a zone that has never been written, so every zone starts with one given ticket
    /// without any setup.
    /// </summary>
    private static int GetSpecialGiveTicket(ZoneName zone)
    {
        string key = string.Format(format, Key.GivePlaySpecialMapTimes, zone);
        return ObscuredPrefs.GetInt(key, 1);
    }

    public static void SetSpecialGiveTicket(ZoneName zone, int count)
    {
        string key = string.Format(format, Key.GivePlaySpecialMapTimes, zone);
        ObscuredPrefs.SetInt(key, count);
    }

    /// <summary>
    /// Per-zone purchase count for the current day, stored under
    /// "PURCHASE_TICKET_SPECIALMAP_COUNT_TODAY_{zone}" using the enum's name. It reads 0 when
    /// unset.
    /// </summary>
    public static int GetSpecialPurchasedTimesToday(ZoneName zone) {
        string key = string.Format(format, Key.PurchaseSpecialMapTimesToday, zone);
        return ObscuredPrefs.GetInt(key);
    }

    public static void SetSpecialPurchasedTimesToday(ZoneName zone, int count) {
        string key = string.Format(format, Key.PurchaseSpecialMapTimesToday, zone);
        ObscuredPrefs.SetInt(key, count);
    }
    
    /// <summary>
    /// Purchased tickets per zone. They read 0 when unset and are spent before the given ticket.
    /// </summary>
    public static int GetSpecialPurchasedTicket(ZoneName zone)
    {
        string key = string.Format(format, Key.PurchaseSpecialMapTimes, zone);
        return ObscuredPrefs.GetInt(key);
    }

    public static void SetSpecialPurchasedTicket(ZoneName zone, int count)
    {
        string key = string.Format(format, Key.PurchaseSpecialMapTimes, zone);
        ObscuredPrefs.SetInt(key, count);
    }

    /// <summary>
    /// Spends one play ticket for a zone and returns whether one was available. Purchased tickets
    /// are taken first, one per call. After that, the given ticket count is set straight to 0
    /// whatever its value. For example, with 2 purchased and 1 given, four calls return true, true,
    /// true, false.
    /// </summary>
    public static bool MinusPlaySpecialTimes(ZoneName zone)
    {
        var purchasedTicket = GetSpecialPurchasedTicket(zone);
        if (purchasedTicket > 0)
        {
            SetSpecialPurchasedTicket(zone, purchasedTicket - 1);
            return true;
        }
        var giveTicket = GetSpecialGiveTicket(zone);
        if (giveTicket > 0)
        {
            SetSpecialGiveTicket(zone, 0);
            return true;
        }
        return false;
    }

    /// <summary>
    /// On a fresh zone this is 1 + 0 = 1, because of the given-ticket default.
    /// </summary>
    public static int GetTotalSpecialTicket(ZoneName zone)
    {
        return GetSpecialGiveTicket(zone) + GetSpecialPurchasedTicket(zone);
    }

    /// <summary>
    /// Season-scoped counter stored under "S{SeasonId}_{targetID}". It depends on
    /// DataManager.instance.CurrentSeason being set, and a new season starts every target at 0.
    /// </summary>
    public static int GetCurrentSeasonAmount(string targetID)
    {
        return ObscuredPrefs.GetInt(String.Format("S{0}_{1}", DataManager.instance.CurrentSeason.SeasonId, targetID));
    }

    private static void SetCurrentSeasonAmount(string targetID, int newValue)
    {
        // Clamps at zero on write, so stored 3 plus a delta of -5 saves 0.
        ObscuredPrefs.SetInt(String.Format("S{0}_{1}", DataManager.instance.CurrentSeason.SeasonId, targetID),
            Mathf.Max(newValue, 0));
    }

    public static void AddCurrentSeasonAmount(string targetID, int value)
    {
        SetCurrentSeasonAmount(targetID, GetCurrentSeasonAmount(targetID) + value);
    }

    /// <summary>
    /// Plain cast with no range check. Any int becomes a ZoneName value.
    /// </summary>
    public static ZoneName GetZoneName(int zone)
    {
        return (ZoneName) zone;
    }


    /// <summary>
    /// Zone and level values default to 1. That is why SyncCloudToLocal copies them only when the
    /// cloud value is above 1.
    /// </summary>
    public static int UnlockedZone
    {
        set { ObscuredPrefs.SetInt(Key.UnlockedZone, value); }
        get { return ObscuredPrefs.GetInt(Key.UnlockedZone, 1); }
    }

    public static int UnlockedLevel
    {
        set { ObscuredPrefs.SetInt(Key.UnlockedLevel, value); }
        get { return ObscuredPrefs.GetInt(Key.UnlockedLevel, 1); }
    }

    public static int CurrentZone
    {
        set { ObscuredPrefs.SetInt(Key.CurrentSelectedZone, value); }
        get { return ObscuredPrefs.GetInt(Key.CurrentSelectedZone, 1); }
    }

    public static int CurrentLevel
    {
        set { ObscuredPrefs.SetInt(Key.CurrentZoneLevel, value); }
        get { return ObscuredPrefs.GetInt(Key.CurrentZoneLevel, 1); }
    }

    /// <summary>
    /// Only checks whether "MapSelection_{idx}" exists. Nothing in this class writes that key.
    /// </summary>
    public static bool HasSelectMap(int idx)
    {
        string key = Key.MapSelection + idx;
        return ObscuredPrefs.HasKey(key);
    }

    public static bool HasMapMission(int idx)
    {
        string key = Key.MapMission + idx;
        return ObscuredPrefs.HasKey(key);
    }

    public static string GetMapMission(int idx)
    {
        string key = Key.MapMission + idx;
        return ObscuredPrefs.GetString(key);
    }

    /// <summary>
    /// Missions are addressed by 1-based index. SaveLocalToCloud and SyncCloudToLocal map array
    /// slot i to mission i + 1.
    /// </summary>
    public static void SetMapMission(int idx, string value)
    {
        string key = Key.MapMission + idx;
        ObscuredPrefs.SetString(key, value);
    }

    public static void ClearMapMission(int idx)
    {
        string key = Key.MapMission + idx;
        ObscuredPrefs.DeleteKey(key);
    }

    /// <summary>
    /// NoAds and owned packs go through SercurePlayerPrefs instead of ObscuredPrefs.
    /// </summary>
    public static bool NoAds
    {
        set { SercurePlayerPrefs.SetBool(Key.NoAds, value); }
        get { return SercurePlayerPrefs.GetBool(Key.NoAds, false); }
    }

    /// <summary>
    /// The pack id is appended with no separator, so pack "starter" is read from
    /// "OwnedPackstarter".
    /// </summary>
    public static bool IsOwnedPack(string id)
    {
        return SercurePlayerPrefs.GetBool(Key.OwnedPack + id, false);
    }

    /// <summary>
    /// Only ever sets the flag to true. No method here clears a pack.
    /// </summary>
    public static void SetOwnedPack(string id)
    {
        SercurePlayerPrefs.SetBool(Key.OwnedPack + id, true);
    }

    /// <summary>
    /// Generic accessors for arbitrary keys. SyncCloudToLocal and SaveLocalToCloud use them to move
    /// the achievement counters named in AchievementPanel.ArrayPref.
    /// </summary>
    public static int GetInt(string key, int defaultValue = 0)
    {
        return ObscuredPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        ObscuredPrefs.SetInt(key, value);
    }

    /// <summary>
    /// Wipes both PlayerPrefs and ObscuredPrefs, then writes the default weapon slots and level so
    /// that those keys exist again.
    /// </summary>
    public static void ResetAllData()
    {
        PlayerPrefs.DeleteAll();
        ObscuredPrefs.DeleteAll();
        CurrentSword1 = 1;
        CurrentSword2 = 6;
        CurrentLevel = 1;
    }

    public static bool PlayedTutorial
    {
        set { ObscuredPrefs.SetBool(Key.PlayedTutorial, value); }
        get { return ObscuredPrefs.GetBool(Key.PlayedTutorial, false); }
    }

    public static bool RatePopupDone
    {
        set { ObscuredPrefs.SetBool(Key.RatePopupDone, value); }
        get { return ObscuredPrefs.GetBool(Key.RatePopupDone, false); }
    }

    public static bool ImmortalMode
    {
        set { ObscuredPrefs.SetBool(Key.ImmortalMode, value); }
        get { return ObscuredPrefs.GetBool(Key.ImmortalMode, false); }
    }

    /// <summary>
    /// Stored through SercurePlayerPrefs. It reads 0 when unset, which is also the value
    /// SyncCloudToLocal skips.
    /// </summary>
    public static int DailyRewardChecked
    {
        set { SercurePlayerPrefs.SetInt(Key.DailyRewardChecked, value); }
        get { return SercurePlayerPrefs.GetInt(Key.DailyRewardChecked, 0); }
    }

    /// <summary>
    /// Reads new DateTime(), that is DateTime.MinValue, when no check-in has been recorded.
    /// </summary>
    public static DateTime DailyRewardCheckinDate
    {
        set { SercurePlayerPrefs.SetDateTime(Key.DailyRewardCheckinDate, value); }
        get { return SercurePlayerPrefs.GetDateTime(Key.DailyRewardCheckinDate, new DateTime()); }
    }

    /// <summary>
    /// The timer is considered active while the FreeChestTime key exists. Assigning false deletes
    /// the key, and assigning true does nothing; the key is created only by writing FreeChestTime.
    /// </summary>
    public static bool HasFreeChestTimer
    {
        get { return ObscuredPrefs.HasKey(Key.FreeChestTime); }
        set
        {
            if (!value)
            {
                ObscuredPrefs.DeleteKey(Key.FreeChestTime);
            }
        }
    }

    public static int FreeChestTime
    {
        set { ObscuredPrefs.SetInt(Key.FreeChestTime, value); }
        get { return ObscuredPrefs.GetInt(Key.FreeChestTime); }
    }

    public static bool HasDataVersion
    {
        get { return ObscuredPrefs.HasKey(Key.DataVersion); }
    }

    public static int DataVersion
    {
        set { ObscuredPrefs.SetInt(Key.DataVersion, value); }
        get { return ObscuredPrefs.GetInt(Key.DataVersion, 0); }
    }

    /// <summary>
    /// The setter ignores the assigned value and always stores true, so the flag can only be turned
    /// on.
    /// </summary>
    public static bool GiftVersion082
    {
        set { ObscuredPrefs.SetBool(Key.GiftVersion082, true); }
        get { return ObscuredPrefs.GetBool(Key.GiftVersion082, false); }
    }

    #region mail-trigger

    /// <summary>
    /// Cached mailbox content. SyncCloudToLocal replaces it only with a non-empty cloud value.
    /// </summary>
    public static string MailBox
    {
        set { ObscuredPrefs.SetString(Key.MailBoxCached, value); }
        get { return ObscuredPrefs.GetString(Key.MailBoxCached); }
    }

    public static string UnreadMail
    {
        set { ObscuredPrefs.SetString(Key.UnReadMail, value); }
        get { return ObscuredPrefs.GetString(Key.UnReadMail); }
    }

    public static string PushedTrigger
    {
        set { ObscuredPrefs.SetString(Key.PushedTriggers, value); }
        get { return ObscuredPrefs.GetString(Key.PushedTriggers); }
    }

    public static string ListPassiveWeapon
    {
        set { ObscuredPrefs.SetString(Key.ListPassiveWeapon, value); }
        get { return ObscuredPrefs.GetString(Key.ListPassiveWeapon); }
    }

    public static string ListPassiveCharacter
    {
        set { ObscuredPrefs.SetString(Key.ListPassiveCharacter, value); }
        get { return ObscuredPrefs.GetString(Key.ListPassiveCharacter); }
    }

    public static string ListPassivePet
    {
        set { ObscuredPrefs.SetString(Key.ListPassivePet, value); }
        get { return ObscuredPrefs.GetString(Key.ListPassivePet); }
    }

    public static string LastOpenTime
    {
        set { ObscuredPrefs.SetString(Key.LastOpenTime, value); }
        get { return ObscuredPrefs.GetString(Key.LastOpenTime); }
    }

    #endregion

    /// <summary>
    /// Applies a cloud snapshot to local storage. A local key is overwritten only when the cloud
    /// value differs from its default: positive counts, non-empty strings, non-zero ids, zone and
    /// level above 1, or true flags. So a cloud value of 0 coins never clears the local balance.
    /// </summary>
    public static void SyncCloudToLocal(Sydelio.CloudData.UserData tempData)
    {
        if (!string.IsNullOrEmpty(tempData.LastOpenTime))
        {
            LastOpenTime = tempData.LastOpenTime;
        }

        if (tempData.Coin > 0)
        {
            // Coin and gem are assigned directly through the private setters, bypassing
            // UpdateCoin. No change events fire and the spend counters stay untouched.
            CurrentCoin = tempData.Coin;
        }

        if (tempData.Gem > 0)
        {
            CurrentGem = tempData.Gem;
        }

        if (tempData.WSpell > 0)
        {
            CurrentSpellsSword = tempData.WSpell;
        }

        if (tempData.CSpell > 0)
        {
            CurrentSpellsHero = tempData.CSpell;
        }

        if (tempData.PSpell > 0)
        {
            CurrentSpellsPet = tempData.PSpell;
        }

        // The flag is copied only when the cloud value is true, so a local NoAds purchase is never
        // turned off by a sync.
        if (tempData.NoAds)
        {
            NoAds = tempData.NoAds;
        }

        if (!string.IsNullOrEmpty(tempData.OwnedPack))
        {
            // The pack list is '-'-separated. Empty pieces, such as those from doubled or trailing
            // dashes, are skipped. Packs already owned locally but missing from the list stay
            // owned.
            string[] arrPack = tempData.OwnedPack.Split('-');
            if (arrPack != null && arrPack.Length > 0)
            {
                foreach (var pack in arrPack)
                {
                    if (!string.IsNullOrEmpty(pack))
                    {
                        SetOwnedPack(pack);
                    }
                }
            }
        }

        if (!string.IsNullOrEmpty(tempData.MailBoxCache))
        {
            MailBox = tempData.MailBoxCache;
        }

        if (!string.IsNullOrEmpty(tempData.PushedTriggers))
        {
            PushedTrigger = tempData.PushedTriggers;
        }

        if (tempData.CurrentWeapon1 != 0)
        {
            CurrentSword1 = tempData.CurrentWeapon1;
        }

        if (tempData.CurrentWeapon2 != 0)
        {
            CurrentSword2 = tempData.CurrentWeapon2;
        }

        if (tempData.CurrentCharacter != 0)
        {
            CurrentCharacter = tempData.CurrentCharacter;
        }

        if (tempData.CurrentPet != 0)
        {
            CurrentPetID = tempData.CurrentPet;
        }

        if (!string.IsNullOrEmpty(tempData.WData))
        {
            OwnedWeaponData = tempData.WData;
        }

        if (!string.IsNullOrEmpty(tempData.MData))
        {
            OwnedMaterials = tempData.MData;
        }

        if (!string.IsNullOrEmpty(tempData.CData))
        {
            OwnedCharacterData = tempData.CData;
        }

        if (!string.IsNullOrEmpty(tempData.PData))
        {
            OwnedPetData = tempData.PData;
        }

        // Zone and level are guarded by "> 1" instead of "> 0" because 1 is their read default.
        if (tempData.UnlockedZone > 1)
        {
            UnlockedZone = tempData.UnlockedZone;
        }

        if (tempData.UnlockedLevel > 1)
        {
            UnlockedLevel = tempData.UnlockedLevel;
        }

        if (tempData.CurrentZone > 1)
        {
            CurrentZone = tempData.CurrentZone;
        }

        if (tempData.CurrentLevel > 1)
        {
            CurrentLevel = tempData.CurrentLevel;
        }

        // Array slot i belongs to ZoneName i + 1 for all three ticket arrays. Unlike the fields
        // above, these values are written even when they are 0.
        if (tempData.SpecialGiveTicket != null)
        {
            for (int i = 0; i < tempData.SpecialGiveTicket.Length; i++)
            {
                SetSpecialGiveTicket((ZoneName) (i + 1), tempData.SpecialGiveTicket[i]);
            }
        }

        if (tempData.SpecialPurcharseTicket != null)
        {
            for (int i = 0; i < tempData.SpecialPurcharseTicket.Length; i++)
            {
                SetSpecialPurchasedTicket((ZoneName) (i + 1), tempData.SpecialPurcharseTicket[i]);
            }
        }
        
        if (tempData.SpecialPurcharsedTimesToday != null) {
            for (int i = 0; i < tempData.SpecialPurcharsedTimesToday.Length; i++) {
                SetSpecialPurchasedTimesToday((ZoneName) (i + 1), tempData.SpecialPurcharsedTimesToday[i]);
            }
        }

        // Restores both the crafting value and the reduce count for each non-null entry. Weapons
        // absent from the list keep their local crafting keys.
        if (tempData.WeaponCrafting != null)
        {
            foreach (var weaponCraftingData in tempData.WeaponCrafting)
            {
                if (weaponCraftingData != null)
                {
                    SetWeaponCrafting(weaponCraftingData.ID, weaponCraftingData.CurrentTime);
                    SetWeaponCraftingReduceTimes(weaponCraftingData.ID, weaponCraftingData.ReduceTime);
                }
            }
        }

        // Slot i restores mission i + 1. Empty slots leave the local mission string as it is.
        if (tempData.MissionData != null && tempData.MissionData.Length > 0)
        {
            for (int i = 0; i < tempData.MissionData.Length; i++)
            {
                string data = tempData.MissionData[i];
                if (!string.IsNullOrEmpty(data))
                {
                    SetMapMission(i+1, data);
                }
            }
        }

        if (!string.IsNullOrEmpty(tempData.MageStatueUsed))
        {
            // Statue ids are '|'-separated, and each one is marked used under its own raw key.
            string[] strArr = tempData.MageStatueUsed.Split('|');
            if (strArr != null && strArr.Length > 0)
            {
                for (int i = 0; i < strArr.Length; i++)
                {
                    SetMageStatueUsed(strArr[i], true);
                }
            }
        }

        if (tempData.PlayedTut)
        {
            PlayedTutorial = tempData.PlayedTut;
        }

        if (!string.IsNullOrEmpty(tempData.Achievements))
        {
            // Counters arrive as "KEY:count" pairs joined by '-'. For example,
            // "JUMP_TIMES:12-AIR_J_TIMES:3" sets JUMP_TIMES to 12 and AIR_J_TIMES to 3.
            string[] achievements = tempData.Achievements.Split('-');
            if (achievements != null && achievements.Length > 0)
            {
                for (int i = 0; i < achievements.Length; i++)
                {
                    string[] achievement = achievements[i].Split(':');
                    if (achievement != null && achievement.Length > 1)
                    {
                        string key = achievement[0];
                        // An empty count stores 0. A count that is not numeric makes int.Parse
                        // throw, and the rest of the sync does not run.
                        SetInt(key, achievement[1] != null && !achievement[1].Equals(string.Empty)
                          ? int.Parse(achievement[1])
                          : 0);
                    }
                }
            }
        }

        if (!string.IsNullOrEmpty(tempData.PassedAchievements))
        {
            // Passed tiers arrive as "KEY:tierId-" entries with a trailing dash. The last piece is
            // therefore empty, splits into one element and is skipped by the Length > 1 check.
            string[] achievements = tempData.PassedAchievements.Split('-');
            if (achievements != null && achievements.Length > 0)
            {
                for (int i = 0; i < achievements.Length; i++)
                {
                    string[] achievement = achievements[i].Split(':');
                    if (achievement != null && achievement.Length > 1)
                    {
                        // For example, "JUMP_TIMES:2" sets the flag stored under "JUMP_TIMES_2" to
                        // true. Passed tiers are only ever added, never cleared.
                        SetPassedAchievement(achievement[0], int.Parse(achievement[1]), true);
                    }
                }
            }
        }

        if (tempData.DailyRewardChecked > 0)
        {
            DailyRewardChecked = tempData.DailyRewardChecked;
        }

        if (!string.IsNullOrEmpty(tempData.DailyRewardCheckinDate))
        {
            DailyRewardCheckinDate = tempData.DailyRewardCheckinDate.ToDateTime();
        }

        // Written unconditionally, so after a sync the local version equals the snapshot's. The
        // next SaveLocalToCloud then sends that number plus one.
        DataVersion = tempData.DVerion;

        GC.Collect();
    }

    /// <summary>
    /// Builds a cloud snapshot from local storage. The only local write it makes is the DataVersion
    /// increment. It reads DataManager.instance for weapon, mission, statue and achievement lists,
    /// so those must be loaded first.
    /// </summary>
    public static Sydelio.CloudData.UserData SaveLocalToCloud()
    {
        Sydelio.CloudData.UserData data = new Sydelio.CloudData.UserData();

        // Local time, formatted with the current culture.
        data.Time = DateTime.Now.ToString();

        // Device name, model and OS joined with underscores.
        data.Platf = String.Format("{0}_{1}_{2}", SystemInfo.deviceName, SystemInfo.deviceModel,
            SystemInfo.operatingSystem);

        // The version goes up before it is copied, so local 4 becomes 5 and the snapshot carries
        // 5.
        DataVersion++;
        data.DVerion = DataVersion;

        data.AppVersion = Utilities.GetGameVersion(true);

        data.LastOpenTime = LastOpenTime;

        data.Coin = CurrentCoin;
        data.Gem = CurrentGem;

        data.WSpell = CurrentSpellsSword;
        data.CSpell = CurrentSpellsHero;
        data.PSpell = CurrentSpellsPet;

        data.CurrentWeapon1 = CurrentSword1;
        data.CurrentWeapon2 = CurrentSword2;
        data.CurrentCharacter = CurrentCharacter;
        data.CurrentPet = CurrentPetID;

        data.WData = OwnedWeaponData;
        data.MData = OwnedMaterials;
        data.CData = OwnedCharacterData;
        data.PData = OwnedPetData;


        data.NoAds = NoAds;
        // Always empty, so owned packs travel only through the local SercurePlayerPrefs flags.
        // SyncCloudToLocal skips an empty value, which leaves local packs untouched.
        data.OwnedPack = string.Empty;

        data.MailBoxCache = MailBox;
        data.PushedTriggers = PushedTrigger;

        //stage
        data.SpecialGiveTicket = new int[4];
        // A fixed four zones, ZoneName 1 to 4. Because of the given-ticket default of 1, a zone
        // that was never played exports 1 given ticket.
        for (int i = 0; i < 4; i++)
        {
            data.SpecialGiveTicket[i] = GetSpecialGiveTicket((ZoneName) (i + 1));
        }

        data.SpecialPurcharseTicket = new int[4];
        for (int i = 0; i < 4; i++)
        {
            data.SpecialPurcharseTicket[i] = GetSpecialPurchasedTicket((ZoneName) (i + 1));
        }
        
        data.SpecialPurcharsedTimesToday = new int[4];
        for (int i = 0; i < 4; i++) {
            data.SpecialPurcharsedTimesToday[i] = GetSpecialPurchasedTimesToday((ZoneName) (i + 1));
        }
        
        // Only weapons listed in UserWeaponData are checked. A crafting key for any other id is
        // not exported.
        var lWeapon = DataManager.instance.UserWeaponData.Datas;
        foreach (var weapon in lWeapon)
        {
            if (HasWeaponCrafting(weapon.n_Id))
            {
                // The list is created lazily and stays null when no weapon has a crafting entry.
                // SyncCloudToLocal accepts null.
                if (data.WeaponCrafting == null)
                {
                    data.WeaponCrafting = new List<Sydelio.CloudData.UserData.WeaponCraftingData>();
                }

                Sydelio.CloudData.UserData.WeaponCraftingData craftingData = new Sydelio.CloudData.UserData.WeaponCraftingData();
                craftingData.ID = weapon.n_Id;
                craftingData.CurrentTime = GetWeaponCrafting(weapon.n_Id);
                craftingData.ReduceTime = GetWeaponCraftingReduceTimes(weapon.n_Id);
                data.WeaponCrafting.Add(craftingData);
            }
        }

        data.UnlockedZone = UnlockedZone;
        data.UnlockedLevel = UnlockedLevel;
        data.CurrentZone = CurrentZone;
        data.CurrentLevel = CurrentLevel;

        // The array is sized to the mission catalogue, and slot i holds mission i + 1, matching
        // the indexing in SyncCloudToLocal.
        data.MissionData = new string[DataManager.instance.MissionData.ListMissionData.Count];
        for (int i = 0; i < DataManager.instance.MissionData.ListMissionData.Count; i++)
        {
            data.MissionData[i] = GetMapMission(i + 1);
        }

        data.MageStatueUsed = string.Empty;
        foreach (var strData in DataManager.instance.MapData.MageStatueID)
        {
            if (IsMageStatueUsed(strData))
            {
                // Each used statue id is followed by '|', so the string ends with a separator.
                data.MageStatueUsed = data.MageStatueUsed + strData + "|";
            }
        }

        data.PlayedTut = PlayedTutorial;

        data.Achievements = string.Empty;
        data.PassedAchievements = string.Empty;
        for (int i = 0; i < AchievementPanel.ArrayPref.Length; i++)
        {
            string key = AchievementPanel.ArrayPref[i];
            // Builds the "KEY:count" list with a '-' before every entry except the first. For
            // example, counts 12 and 3 give "JUMP_TIMES:12-AIR_J_TIMES:3".
            data.Achievements += string.Format("{0}{1}:{2}", (i > 0 ? "-" : string.Empty), key, GetInt(key, 0));

            // Tier ids come from the achievement definition whose PrefKey matches. A key with no
            // definition adds no passed entries.
            var info = DataManager.instance.AchievementData.lsAchievementInfor.Find(achie => achie.PrefKey.Equals(key));
            if (info != null)
            {
                for (int j = 0; j < info.lsState.Count; j++)
                {
                    if (IsPassedAchievement(key, info.lsState[j].Id))
                    {
                        // Each passed tier is written as "KEY:tierId" followed by '-', which
                        // produces the trailing dash that SyncCloudToLocal's length check
                        // tolerates.
                        data.PassedAchievements += string.Format("{0}:{1}-",key,info.lsState[j].Id);
                    }
                }
            }
        }

        data.DailyRewardChecked = DailyRewardChecked;
        // Converted with DateTime.ToString, and read back in SyncCloudToLocal through ToDateTime.
        data.DailyRewardCheckinDate = DailyRewardCheckinDate.ToString();

        return data;
    }

    #endregion
}
