/*
 * A flat serializable record of saved state, grouped as record metadata, currencies and spell
 * counts, equipped items with their data kept as strings, purchases and mail, per-day special
 * tickets, weapon crafting entries, zone and level progress with missions, and achievements with
 * daily rewards. Every field is public so the whole record serializes as it stands.
 */
using System;
using System.Collections.Generic;

namespace Sydelio.CloudData
{
    /// <summary>
    /// The player's progress as the cloud keeps it: built by PrefData.SaveLocalToCloud, applied by
    /// PrefData.SyncCloudToLocal. DVerion is the data version; the newer record wins.
    /// </summary>
    [Serializable]
    public class UserData
    {
        /// <summary>
        /// Nested and marked Serializable so each entry of the WeaponCrafting list serializes along
        /// with the record.
        /// </summary>
        [Serializable]
        public class WeaponCraftingData
        {
            public int ID;
            public int CurrentTime;
            public int ReduceTime;
        }

        public string Time;
        public string Platf;
        public int DVerion;
        public string AppVersion;
        public string LastOpenTime;

        public int Coin;
        public int Gem;
        public int WSpell;
        public int CSpell;
        public int PSpell;

        public int CurrentWeapon1;
        public int CurrentWeapon2;
        public int CurrentCharacter;
        public int CurrentPet;
        public string WData;
        public string MData;
        public string CData;
        public string PData;

        public bool NoAds;
        public string OwnedPack;
        public string MailBoxCache;
        public string PushedTriggers;

        public int[] SpecialGiveTicket;
        public int[] SpecialPurcharseTicket;
        public int[] SpecialPurcharsedTimesToday;
        public List<WeaponCraftingData> WeaponCrafting;

        public int UnlockedZone;
        public int UnlockedLevel;
        public int CurrentZone;
        public int CurrentLevel;
        public string[] MissionData;
        public string MageStatueUsed;
        public bool PlayedTut;

        public string Achievements;
        public string PassedAchievements;
        public int DailyRewardChecked;
        public string DailyRewardCheckinDate;
    }
}
