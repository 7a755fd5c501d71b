/*
 * Loads, holds and saves the player's progress for characters, pets, weapons, materials, map
 * unlocks, missions and achievements, and runs a server-settings fetch and a trigger-push queue.
 * Base tables come from assets under Resources. Unity's Instantiate gives a fresh copy of each,
 * and saved progress, kept in PrefData as JSON strings or counters, is merged onto that copy.
 * InitData must run before the data accessors, since it fills the fields they read. Purchase and
 * upgrade methods follow one pattern: check a PrefData balance, deduct it, change a level or
 * ownership flag, save, then dispatch EventDispatcher events. Awake queues the daily reset as a
 * callback of the server fetch, so it waits for server time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sydelio;
using Sydelio.CloudData;
using Sydelio.Common;
using Sydelio.SwordMan.UI;
using UnityEngine;

/// <summary>
/// Callers reach this through the static instance. Fields such as OwnedCharacterData,
/// UserWeaponData, MapData and MissionData are null until InitData's loaders have filled them.
/// </summary>
public class DataManager : MonoBehaviour {

    [Header("Base Data")] 
    public GEnemyData EnemyBaseData;
    public GMaterialData MaterialBaseData;
    public SMChestData ChestBaseData;
    public SMShopCoinGemData ShopBaseData;
    public SMShopPackData ShopPackData;
    public ConversationStory ConversationStory;
    /// <summary>
    /// Filled in LoadMapData from a Resources copy when left empty, so it is hidden from the
    /// Inspector.
    /// </summary>
    [HideInInspector]
    public SMMapSelectionData MapData;
    /// <summary>
    /// Filled in LoadMissionData from a Resources copy when left empty.
    /// </summary>
    [HideInInspector]
    public SMMapMissionData MissionData;

    [Space(5), Header("User Data")]
    public GWeaponData UserWeaponData;
    /// <summary>
    /// Entries of UserWeaponData matched by the ids in PrefData.CurrentSword1 and CurrentSword2.
    /// Either is null when no entry matches.
    /// </summary>
    public WeaponInfor CurrentSword1;
    public WeaponInfor CurrentSword2;
    public AchievementData AchievementData;
    public static bool IsNewUser = false;


    /// <summary>
    /// Replaced by LoadInventoryData whenever saved JSON exists, so this initial instance only
    /// serves a first run.
    /// </summary>
    public OwnedMaterialData OwnedMaterials = new OwnedMaterialData();
    public OwnedWeaponData OwnedWeapons = new OwnedWeaponData();
    
    /// <summary>
    /// A new asset copy on every LoadCharacterData call; it supplies the seed list on a first run.
    /// </summary>
    public GCharacterData CharacterData { get; private set; }
    public GListCharacterData OwnedCharacterData { get; private set; }

    /// <summary>
    /// On a first run, with no saved data or an empty string, the asset's list is seeded and saved.
    /// The current character is then made owned at no cost, and an unknown current id falls back to
    /// 1. Otherwise the saved JSON is read back as is.
    /// </summary>
    private void LoadCharacterData()
    {
        CharacterData = Instantiate(Resources.Load<GCharacterData>("Data/CharacterData"));

        if (!PrefData.HasCharacterData || PrefData.OwnedCharacterData == string.Empty)
        {
            OwnedCharacterData = CharacterData.ListData;
            PrefData.OwnedCharacterData = JsonUtility.ToJson(OwnedCharacterData);

            // The search runs over the asset list, but UnLockCharacter looks the character up
            // again by ID in OwnedCharacterData, so the owned entry is the one changed.
            var currentCharacter = CharacterData.ListData.Datas.Find(s => s.ID == PrefData.CurrentCharacter);
            if (currentCharacter != null)
            {
                if (!currentCharacter.IsOwn)
                {
                    UnLockCharacter(currentCharacter, SMCurreny.Coin, true);
                    if (currentCharacter.ID == 1)
                    {
                        PrefData.CurrentCharacter = 1;
                    }
                }
            }
            else
            {
                PrefData.CurrentCharacter = 1;
            }

        }
        else
        {
            OwnedCharacterData = JsonUtility.FromJson<GListCharacterData>(PrefData.OwnedCharacterData);
        }
    }

    /// <summary>
    /// An unlock is one free or paid level step followed by buying the first entry of ListSkin with
    /// coins at its Cost. The skin call's result is not checked, so this still returns true when
    /// coins fall short for the skin or it is already owned.
    /// </summary>
    public bool UnLockCharacter(CharacterInfor charInfor, SMCurreny optionPurchase, bool notUsePrice = false)
    {
        var result = UpgradeCharacter(charInfor, optionPurchase, notUsePrice);
        if (result)
        {
            //unlock skin 1
            UnlockCharacterSkin(charInfor.ID, charInfor.ListSkin[0].Id, SMCurreny.Coin);
        }

        return result;
    }

    /// <summary>
    /// The level check reads the passed object, but the price and the increment use the entry
    /// stored in OwnedCharacterData. With 4 LevelInfors, levels run up to 3, and a character at 3
    /// returns false with nothing charged.
    /// </summary>
    public bool UpgradeCharacter(CharacterInfor charInfor, SMCurreny optionPurchase, bool notUsePrice = false)
    {
        if (charInfor.currentLevel >= charInfor.LevelInfors.Count - 1)
        {
            return false;
        }
        var temp = OwnedCharacterData.Datas.Find(c =>c.ID == charInfor.ID );
        
        if (temp == null)
        {
            Utilities.Log("Cannot craft" + charInfor.Name); 
            return false;
        }
        // With notUsePrice set, the whole payment step is skipped. Otherwise the cost for the
        // chosen currency is checked before it is taken, and a currency outside the three cases
        // returns false with no charge.
        if (!notUsePrice)
        {
            var nextLevelData = temp.NextLevelInfor;
            var price = nextLevelData.GetPrice(optionPurchase);
            switch (optionPurchase)
            {
                case SMCurreny.Coin:
                    if (PrefData.CurrentCoin < price.Cost)
                    {
                        NotificationText.Instance.Show("YOU HAVEN'T GOT ENOUGH COINS!", NotificationText.NoticeType.Error);
                        return false;
                    }
                    PrefData.UpdateCoin(-price.Cost);
                    break;
                case SMCurreny.Diamond:
                    if (PrefData.CurrentGem < price.Cost)
                    {
                        NotificationText.Instance.Show("YOU HAVEN'T GOT ENOUGH GEMS!", NotificationText.NoticeType.Error);
                        return false;
                    }
                    PrefData.UpdateGem(-price.Cost);
                    break;
                case SMCurreny.CSpells:
                    if (PrefData.CurrentSpellsHero < price.Cost)
                    {
                        NotificationText.Instance.Show("YOU HAVEN'T GOT ENOUGH HERO SPELLS!", NotificationText.NoticeType.Error);
                        return false;
                    }
                    PrefData.UpdateSpellsHero(-price.Cost);
                    break;
                default:
                    return false;
            }
        }

        // Unlocking and upgrading share this one step: the stored level moves up by one, then the
        // list is saved before the events fire.
        temp.currentLevel++;
        
        PrefData.OwnedCharacterData = JsonUtility.ToJson(OwnedCharacterData);
        
        Events.BuildItem(charInfor.Name, Events.Category.Character, 1);


        EventDispatcher.Dispatch((int)GameEvent.UnlockCharacter, this);
        EventDispatcher.Dispatch(EventKey.OnUpdateAchievement);

        return true;
    }

    /// <summary>
    /// Sets a level directly with no cost. A negative level, an unknown id, or a level of
    /// LevelInfors.Count or more leaves everything unchanged. The top allowed level is Count - 1,
    /// the same cap UpgradeCharacter stops at.
    /// </summary>
    public void SaveCharacter(int cID, int skinID = 1, int unlockedLevel = 0)
    {
        if (unlockedLevel < 0)
        {
            return;
        }

        var temp = OwnedCharacterData.Datas.Find( c =>(c.ID == cID));

        if (temp == null)
        {
            return;
        }

        if (unlockedLevel >= temp.LevelInfors.Count)
        {
            return;
        }

        temp.currentLevel = unlockedLevel;
        temp.SaveSkin(skinID);

        // The event fires before the save, so listeners see the new values in memory before
        // PrefData holds them.
        EventDispatcher.Dispatch((int) GameEvent.SaveCharacter);
        SaveCharacterData();

    }

    public void SaveCharacterData()
    {
        PrefData.OwnedCharacterData = JsonUtility.ToJson(OwnedCharacterData);
    }

    /// <summary>
    /// Gives each character one free level per call, not the top level. Each UpgradeCharacter call
    /// saves and dispatches its own events, so n characters mean n saves.
    /// </summary>
    public void UnlockAllCharacter()
    {
        foreach (var character in OwnedCharacterData.Datas)
        {
            UpgradeCharacter(character, SMCurreny.Coin, true);
        }
    }

    /// <summary>
    /// -1 for either id means nothing chosen. An owned skin returns false with no charge. A
    /// currency other than Diamond or Coin skips payment and still grants the skin. The new skin
    /// also becomes the character's current skin.
    /// </summary>
    public bool UnlockCharacterSkin(int charID, int skinID, SMCurreny currency)
    {
        if (charID == -1 || skinID == -1)
            return false;

        var character = OwnedCharacterData.Datas.Find( x => x.ID == charID );

        if (character.ListSkin == null)
        {
            UnityEngine.Debug.LogError("Null PackSkinData or PackSkinState");
            return false;
        }

        var skin = character.ListSkin.Find( x => x.Id == skinID );
        var skinInfo = character.ListSkin.Find( x => x.Id == skinID );

        if (skin == null || skinInfo == null)
        {
            Debug.LogError("Null SkinState or SkinInfo by ID");
            return false;
        }

        if (skin.IsOwn)
            return false;

        if (currency == SMCurreny.Diamond)
        {
            if (PrefData.CurrentGem < skinInfo.Cost)
            {
                NotificationText.Instance.Show("YOU HAVEN'T GOT ENOUGH GEMS!",NotificationText.NoticeType.Error);
                return false;
            }
            Debug.Log("Unlock coin");
            PrefData.UpdateGem(-skinInfo.Cost);
        }
        else if (currency == SMCurreny.Coin)
        {
            if (PrefData.CurrentCoin < skinInfo.Cost)
            {
                NotificationText.Instance.Show("YOU HAVEN'T GOT ENOUGH COINS!",NotificationText.NoticeType.Error);
                return false;
            }
            Debug.Log("Unlock coin");
            PrefData.UpdateCoin(-skinInfo.Cost);
        }

        character.CurrentSkinId = skinID;
        skin.IsOwn = true;

        SaveCharacterData();
        EventDispatcher.Dispatch((int) GameEvent.SaveCharacter);

        return true;
    }

    public CharacterInfor GetCharacter(int ID)
    {
        return OwnedCharacterData.GetCharacter(ID);
    }
    
    /// <summary>
    /// Equips without cost. Both the character and the skin must already be owned, and unlike
    /// UnlockCharacterSkin no event is dispatched.
    /// </summary>
    public bool SaveCurrentSkin(int id, int currentSkin)
    {
        var temp = OwnedCharacterData.Datas.Find( x => x.ID == id );
        var skin = temp != null ? temp.ListSkin.Find(x => x.Id == currentSkin) : null;
        if (temp == null || !temp.IsOwn || skin == null || !skin.IsOwn )
            return false;

        temp.CurrentSkinId = currentSkin;

        SaveCharacterData();
        return true;
    }


    #region InitData

    public static DataManager instance { get; private set; }

    /// <summary>
    /// The first instance survives scene loads and later ones are destroyed. The three calls after
    /// the if run in both branches. SaveToday is queued as a fetch callback, so the daily reset
    /// waits for server time.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            DestroyObject(gameObject);
        }

        UpdateServerSetting(SaveToday);
        RemoteData.Instance.AddDefaultData();
        RemoteData.Instance.LoadAsyncData();
    }

    /// <summary>
    /// Order matters. MergeUserWeaponData needs both OwnedWeapons and UserWeaponData from
    /// LoadWeaponData. LoadCurrentSwords reads the merged UserWeaponData. The callback runs right
    /// away once every loader has returned.
    /// </summary>
    public void InitData(System.Action callback)
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        MaterialBaseData.LoadData();

        //inventory-material
        LoadInventoryData();

        //Sword Data
        LoadWeaponData();
        
        MergeUserWeaponData();
        //Character
        LoadCharacterData();

        //Pet
        LoadPetData();

        //Load current sword
        LoadCurrentSwords();

        //map data
        LoadMapData();
        LoadMissionData();

        LoadAchievementData();

        callback?.Invoke();
        
    }

    /// <summary>
    /// Resets only what PrefData stores. Objects already loaded in memory keep their values until
    /// the loaders run again.
    /// </summary>
    public void ClearAllData()
    {
        PrefData.ResetAllData();
    }

    /// <summary>
    /// Makes the same single PrefData reset call as ClearAllData.
    /// </summary>
    public void ClearAllServerAndLocalData()
    {
		PrefData.ResetAllData ();
    }

    /// <summary>
    /// Uses server time, not the device clock. Without settings or a time string, it queues itself
    /// again and refetches. A first ever open counts as a new day. Otherwise only the calendar date
    /// is compared: a last open at 23:50 and a fetch at 00:10 the next day trigger the reset, while
    /// two opens on the same date do not.
    /// </summary>
    void SaveToday()
    {
        if(ServerSetting == null || string.IsNullOrEmpty(ServerSetting.Time))
        {
            UpdateServerSetting(SaveToday);
            return;
        }

        var time = ServerSetting.Time.ToDateTime();
        if(string.IsNullOrEmpty(PrefData.LastOpenTime))
        {
            PrefData.LastOpenTime = ServerSetting.Time;
            OnFirstOpenGameInThisDay(time.Day);
            return;
        }

        var last = PrefData.LastOpenTime.ToDateTime();
        if(time.Date > last.Date)
        {
            PrefData.LastOpenTime = ServerSetting.Time;
            OnFirstOpenGameInThisDay(time.Day);
        }
    }
    /// <summary>
    /// Refills every ZoneName's special ticket allowance to GameConfig.SpecialGiveTicket and zeroes
    /// its purchase count for the day, then tells ticket listeners.
    /// </summary>
    void OnFirstOpenGameInThisDay(int today)
    {
        foreach (var zone in System.Enum.GetValues(typeof(ZoneName)))
        {
            PrefData.SetSpecialGiveTicket((ZoneName)zone, GameConfig.SpecialGiveTicket);
            PrefData.SetSpecialPurchasedTimesToday((ZoneName)zone, 0);
            
        }
        EventDispatcher.Dispatch(EventKey.OnTicketChange);
    }

    /// <summary>
    /// Slot 2 falls back to weapon 6 when its stored id is 0 and saves that back. Slot 1 has no
    /// fallback, so an unmatched id leaves CurrentSword1 null.
    /// </summary>
    public void LoadCurrentSwords()
    {
        CurrentSword1 = instance.UserWeaponData.Datas.Find(w => w.n_Id == PrefData.CurrentSword1);
        if(PrefData.CurrentSword2 == 0)
            PrefData.CurrentSword2 = 6;
        
        CurrentSword2 = instance.UserWeaponData.Datas.Find(w => w.n_Id == PrefData.CurrentSword2);
    }


    /// <summary>
    /// Adds every weapon in the asset list that OwnedWeapons lacks. It does not call
    /// MergeUserWeaponData, so UserWeaponData shows the new ownership only after the next merge.
    /// </summary>
    public void UnlockAllSword()
    {
        var results = UserWeaponData.Datas.Select(wea => new
            {
                wea,
                we = OwnedWeapons.Weapons.Find(w => w.n_Id == wea.n_Id)
            })
            .Where(a => a.we == null)
            .Select(a => a.wea.n_Id).ToList();
        foreach (var id in results)
        {
            OwnedWeapons.AddNewWeapon(id, 1);
        }
    }

    #endregion

    #region Chest

    /// <summary>
    /// Returns null when no chest has that id.
    /// </summary>
    public SMChest GetChestInfo(int id)
    {
        return instance.ChestBaseData.ListChest.Find(c => c.Id == id);
    }

    #endregion

    #region AchievementData

    /// <summary>
    /// Loads only while the field is empty, so an asset assigned in the Inspector or an earlier
    /// load is kept.
    /// </summary>
    public void LoadAchievementData()
    {
        if (AchievementData == null)
        {
            AchievementData = GameObject.Instantiate(Resources.Load<AchievementData>("Data/AchievementData"));
        }
    }

    /// <summary>
    /// True as soon as any achievement reports CanClaim. The inner loop repeats that same call once
    /// per lsState entry, so an achievement with an empty lsState is never checked.
    /// </summary>
    public bool HasAchievementClaimable()
    {
        if (AchievementData == null)
        {
            LoadAchievementData();
        }
        if (AchievementData == null)
            return false;
        foreach (var achievementInfor  in this.AchievementData.lsAchievementInfor)
        {
            for (int i = 0; i < achievementInfor.lsState.Count; i++)
            {
                if (achievementInfor.CanClaim())
                {
                    return true;
                }
            }
        }
        return false;
    }


    #endregion

    #region Enemy Infor

    /// <summary>
    /// Matches the enum value's name against SID, so SID strings must spell the enum names exactly.
    /// Returns null when none match.
    /// </summary>
    public EnemyInfor GetEnemyInfor(EnemyTypeID type)
    {
        return EnemyBaseData.Datas.Find(e => e.SID == type.ToString());
    } 

    #endregion

    #region Mini Mode Data

    [Header("Mini Mode Data")]
    [SerializeField]
    MiniModeData _data;
    public MiniModeSeason CurrentSeason;

    /// <summary>
    /// Uses device local time and parses FromDate and ToDate with Convert.ToDateTime under the
    /// current culture. The first season whose window holds now, bounds included, wins. A later
    /// non-matching season only clears the field when no earlier one matched, and an empty list
    /// leaves CurrentSeason unchanged.
    /// </summary>
    public void UpdateCurrentSeason()
    {
        var now = DateTime.Now;
        foreach (var item in instance._data.ListSeason)
        {
            var fDate = Convert.ToDateTime(item.FromDate);
            var tDate = Convert.ToDateTime(item.ToDate);

            if (now < fDate || now > tDate)
            {
                CurrentSeason = null;
            }
            else
            {
                CurrentSeason = item;
                Utilities.Log(CurrentSeason.SeasonName);
                break;
            }
        }
    }

    #endregion

    #region Material And Inventory

    /// <summary>
    /// An empty saved string keeps the current object. After a load, ClearMaterial and SortByType
    /// run, the same two steps SaveOwnedMaterialsData runs before writing.
    /// </summary>
    public void LoadInventoryData()
    {
        if (OwnedMaterials == null)
            OwnedMaterials = new OwnedMaterialData();

        if (PrefData.OwnedMaterials.Equals(string.Empty))
            return;

        OwnedMaterials = JsonUtility.FromJson<OwnedMaterialData>(PrefData.OwnedMaterials);
        OwnedMaterials.ClearMaterial();
        OwnedMaterials.SortByType();
    }

    public void SaveOwnedMaterialsData()
    {
        OwnedMaterials.ClearMaterial();
        OwnedMaterials.SortByType();
        PrefData.OwnedMaterials = JsonUtility.ToJson(OwnedMaterials);
    }

    /// <summary>
    /// Unknown ids count as 0, so callers can compare against required quantities without a null
    /// check.
    /// </summary>
    public int GetOwnedMaterialCount(string id)
    {
        var mat = OwnedMaterials.items.Find(m => m.Id == id);
        return mat != null ? mat.Count : 0;
    }

    /// <summary>
    /// Changes memory only; PrefData keeps the old list until SaveOwnedMaterialsData runs.
    /// </summary>
    public void ClearOwnedMaterial()
    {
        OwnedMaterials.items.Clear();
    }


    /// <param name="map">map must be 1 to 5</param>
    /// <param name="level">from 1 to 3</param>
    public int GetMissionStar(int map, int level)
    {
        // Counts completed missions for one map and level. Map 2 level 3 reads
        // ListMissionData[1].ListLevelMission[2]. Values of 0 or below are read as 1, and values
        // past the lists' ends fall outside them.
        return
            MissionData.ListMissionData[map > 0 ? map - 1 : 0].ListLevelMission[level > 0 ? level - 1 : 0].ListMission.Count(
                mission => mission.IsCompleted());
    }

    #endregion
    #region Mission

    /// <summary>
    /// Saved progress is merged per map onto a fresh asset copy. The PrefData keys count maps from
    /// 1 while the list index starts at 0.
    /// </summary>
    void LoadMissionData()
    {
        if (MissionData == null)
        {
            var data = Resources.Load<SMMapMissionData>("Data/MissionData");
            MissionData = Instantiate(data);
        }

        for (var i = 0; i < MissionData.ListMissionData.Count; i++)
        {
            if (PrefData.HasMapMission(i+1) && PrefData.GetMapMission(i+1) != string.Empty)
            {
                // The loops walk only the levels and missions that both the saved data and the
                // base asset hold, so saved data from a longer layout merges what still fits.
                var oldData = JsonUtility.FromJson<SMMissionData>(PrefData.GetMapMission(i+1));
                for (int j = 0; j < oldData.ListLevelMission.Count &&
                                j < MissionData.ListMissionData[i].ListLevelMission.Count; j++)
                {

                    for (int k = 0; k < oldData.ListLevelMission[j].ListMission.Count &&
                                    k < MissionData.ListMissionData[i].ListLevelMission[j].ListMission.Count; k++)
                    {
                        // Data is copied only when the mission at the same level and position has
                        // the same Type, so a reordered layout drops progress for moved missions
                        // rather than mixing types.
                        if (oldData.ListLevelMission[j].ListMission[k].Type ==
                            MissionData.ListMissionData[i].ListLevelMission[j].ListMission[k].Type)
                        {

                            MissionData.ListMissionData[i].ListLevelMission[j].ListMission[k].CloneTheSameTypeData(
                                oldData.ListLevelMission[j].ListMission[k]);
                        }
                    }
                }
            }
            // Every map is written back even without saved data, so after a load the stored JSON
            // matches the asset layout.
            var missionData = JsonUtility.ToJson(MissionData.ListMissionData[i]);
            PrefData.SetMapMission(i+1, missionData);
        }
    }

    public void SaveAllMissionData()
    {
        for (var i = 0; i < MissionData.ListMissionData.Count; i++)
        {
            var missionData = JsonUtility.ToJson(MissionData.ListMissionData[i]);
            PrefData.SetMapMission(i + 1, missionData);
        }
    }

    /// <summary>
    /// Clears the keys for maps 1 through 8 whatever MissionData holds, and leaves the in-memory
    /// MissionData as it is.
    /// </summary>
    public void ClearAllMission()
    {
        for (var i = 0; i < 8; i++)
        {
            if (PrefData.HasMapMission(i+1))
            {
                PrefData.ClearMapMission(i+1);
            }
        }

    }

    #endregion
    #region Map Selection

    /// <summary>
    /// Unlock flags come from two PrefData counters. Zones before the last unlocked one open all
    /// their levels, and that last zone opens its first UnlockedLevel levels. With UnlockedZone 2
    /// and UnlockedLevel 3, zone 1 is fully open, zone 2 opens level indexes 0 to 2, and zone 3
    /// stays as the asset has it. Flags are only ever set to true here.
    /// </summary>
    void LoadMapData()
    {
        if (MapData == null)
        {
            var data = Resources.Load<SMMapSelectionData>("Data/SMMapSelectionData");
            MapData = Instantiate(data);
        }

        for (var i = 0; i < MapData.ListMap.Count; i++)
        {

            if(i < PrefData.UnlockedZone)
            {
                MapData.ListMap[i].Unlocked = true;
                var levelInfos = MapData.ListMap[i].LevelInfomation;
                for (int j = 0; j < levelInfos.Count; j++)
                {
                    var level = levelInfos[j];
                    if(i < PrefData.UnlockedZone - 1 || j < PrefData.UnlockedLevel )
                    {
                        level.Unlocked = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Dispatches OnUnlockNewLevel once per level. The counters end at the last zone's number and
    /// the last level's level field.
    /// </summary>
    public void UnlockAllMap()
    {
        for (int i = 0; i < MapData.ListMap.Count; i++)
        {
            var map = MapData.ListMap[i];
            map.Unlocked = true;
            PrefData.UnlockedZone = i + 1;
            foreach (var level in map.LevelInfomation)
            {
                level.Unlocked = true;
                PrefData.UnlockedLevel = level.level ;
                EventDispatcher.Dispatch((int) GameEvent.OnUnlockNewLevel);
            }
        }
        SaveAllMapData();
    }

    /// <summary>
    /// Leaves only the first zone open and the first level of every zone. SaveAllMapData then finds
    /// zone 1 and its index 0, writing UnlockedZone 1 and UnlockedLevel 1.
    /// </summary>
    public void ClearAllMapData()
    {
        for (var i = 0; i < MapData.ListMap.Count; i++)
        {
            MapData.ListMap[i].Unlocked = i == 0;
            for (var j = 0; j < MapData.ListMap[i].LevelInfomation.Count; j++)
            {
                MapData.ListMap[i].LevelInfomation[j].Unlocked = j == 0;
            }
        }
        SaveAllMapData();
        PrefData.CurrentZone = 1;
        PrefData.CurrentLevel = 1;
    }

    /// <summary>
    /// Scans from the last zone back to the highest unlocked one, then down from level
    /// GameConfig.StoryMapLevelBoss to its highest unlocked level. Each zone needs at least that
    /// many levels. If that zone has no unlocked level, UnlockedLevel keeps its old value, and with
    /// no unlocked zone nothing is written.
    /// </summary>
    void SaveAllMapData()
    {
        for (var i = MapData.ListMap.Count - 1; i >= 0; i--)
        {
            if (MapData.ListMap[i].Unlocked)
            {
                PrefData.UnlockedZone = i + 1;
                for (var j = GameConfig.StoryMapLevelBoss; j > 0; j--)
                {
                    if (MapData.ListMap[i].LevelInfomation[j - 1].Unlocked)
                    {
                        PrefData.UnlockedLevel = j;
                        break;
                    }
                }
                break;
            }
        }
    }

    void UnlockZone(int zone)
    {
        // Zone numbers are 1-based; only zones that have a map pass, and only when higher than
        // the stored UnlockedZone, so this call never lowers progress.
        if (zone > MapData.ListMap.Count || zone <= 0 || zone <= PrefData.UnlockedZone) return;

        PrefData.UnlockedZone = zone;
        MapData.ListMap[zone - 1].Unlocked = true;
    }

    public void UnlockLevel(int currentLevel)
    {
        // At 10 or more the next zone is unlocked and the index resets to 0, its first level; the
        // last zone has no next one, and its levels stay open.
        if (currentLevel >= GameConfig.StoryMapLevelBoss)
        {
            // In the last zone, passing the boss level changes nothing and fires no event.
            if (PrefData.CurrentZone >= MapData.ListMap.Count) return;
            UnlockZone(PrefData.CurrentZone + 1);
            currentLevel = 0;
        }

        // The level opened is in the zone numbered UnlockedZone, with currentLevel as its index.
        // Passing 3 opens LevelInfomation[3] and stores UnlockedLevel 4, which LoadMapData reads
        // back as indexes 0 to 3 open.
        var level = MapData.ListMap[PrefData.UnlockedZone - 1].
            LevelInfomation[currentLevel > 0 ? currentLevel : 0];
        if (!level.Unlocked)
        {
            level.Unlocked = true;
        }
        // UnlockedLevel is overwritten rather than raised, capped at GameConfig.StoryMapLevelBoss.
        PrefData.UnlockedLevel = Mathf.Min(currentLevel + 1, GameConfig.StoryMapLevelBoss);
        EventDispatcher.Dispatch((int)GameEvent.OnUnlockNewLevel);
    }
    
    #endregion
    
    #region Material Data

    /// <summary>
    /// Returns a count-carrying clone of the base item. The two checks only log and do not stop the
    /// call.
    /// </summary>
    public MaterialInfor GetMaterial(string id)
    {
        if (id == string.Empty)
        {
            Debug.Log("ID Empty");            
        }
        if (MaterialBaseData.GetItem(id) == null)
        {
            Debug.LogError("Null ID " + id);
        }
        return MaterialBaseData.GetItem(id).CloneWithCount();
    }

    /// <param name="mapIndex">from 1 - 5</param>
    public MaterialInfor GetRandomSMaterial(int count = 1, int mapIndex = -1, bool hasBossMat = false, string[] arrayMatExist = null)
    {
        // A negative mapIndex means the stored UnlockedZone. The pool holds type-S items from that
        // zone or earlier, boss items only with hasBossMat, minus the listed ids. With map 2, zone
        // 1 and zone 2 items qualify. Random.Range with ints excludes the upper bound, so each
        // item has an equal chance. An empty pool falls back to one fixed item.
        var map = mapIndex >= 0 ? mapIndex : PrefData.UnlockedZone;
        var list = hasBossMat ? 
                        MaterialBaseData.ListTypeS.FindAll(m => m.Zone <= map) :
                        MaterialBaseData.ListTypeS.FindAll(m => m.Zone <= map && !m.IsBossMaterial);

        if (arrayMatExist != null && arrayMatExist.Length > 0)
        {
            foreach (var id in arrayMatExist)
            {
                list.RemoveAll(m => m.Id == id);
            }
        }
        return list.Count > 0 ? list[UnityEngine.Random.Range(0, list.Count)].CloneWithCount(count) : MaterialBaseData.GetItem("m1-3").CloneWithCount(count);
    }

    /// <param name="mapIndex">from 1 - 5</param>
    public MaterialInfor GetRandomAMaterial(int count = 1, int mapIndex = -1, bool hasBossMat = false, string[] arrayMatExist = null)
    {
        // Same selection rule over the type-A list, with its own fixed fallback item.
        var map = mapIndex >= 0 ? mapIndex : PrefData.UnlockedZone;
        var list = hasBossMat ?
                        MaterialBaseData.ListTypeA.FindAll(m => m.Zone <= map) :
                        MaterialBaseData.ListTypeA.FindAll(m => m.Zone <= map && !m.IsBossMaterial);

        if (arrayMatExist != null && arrayMatExist.Length > 0)
        {
            foreach (var id in arrayMatExist)
            {
                list.RemoveAll(m => m.Id == id);
            }
        }
        return list.Count > 0 ? list[UnityEngine.Random.Range(0, list.Count)].CloneWithCount(count) : MaterialBaseData.GetItem("m1-2").CloneWithCount(count);
    }

    /// <param name="mapIndex">from 1 - 5</param>
    public MaterialInfor GetRandomBMaterial(int count = 1, int mapIndex = -1, bool hasBossMat = false, string[] arrayMatExist = null)
    {
        // Same selection rule over the type-B list, with its own fixed fallback item.
        var map = mapIndex >= 0 ? mapIndex : PrefData.UnlockedZone;
        var list = hasBossMat ?
                        MaterialBaseData.ListTypeB.FindAll(m => m.Zone <= map) :
                        MaterialBaseData.ListTypeB.FindAll(m => m.Zone <= map && !m.IsBossMaterial);

        if (arrayMatExist != null && arrayMatExist.Length > 0)
        {
            foreach (var id in arrayMatExist)
            {
                list.RemoveAll(m => m.Id == id);
            }
        }
        return list.Count > 0 ? list[UnityEngine.Random.Range(0, list.Count)].CloneWithCount(count) : MaterialBaseData.GetItem("m1-1").CloneWithCount(count);
    }

    /// <summary>
    /// Changes memory only; nothing is saved here.
    /// </summary>
    public void RemoveMaterial(MaterialInfor info, int amount)
    {
        OwnedMaterials.DecreaseAmount(info, amount);
    }

    #endregion

    #region Pet

    GPetData PetData { get; set; }
    public GListPetData UserPetData { get; private set; }

    /// <summary>
    /// Unlike characters, the pet list is always read back from JSON, so UserPetData is a separate
    /// object from the asset's list even on a first run.
    /// </summary>
    void LoadPetData()
    {
        PetData = Instantiate(Resources.Load<GPetData>("Data/PetData"));
        if (!PrefData.HasPetData || PrefData.OwnedPetData == string.Empty)
        {
            PrefData.OwnedPetData = JsonUtility.ToJson(PetData.ListData);
        }
        UserPetData = JsonUtility.FromJson<GListPetData>(PrefData.OwnedPetData);
    }

    public void SavePetData()
    {
        PrefData.OwnedPetData = JsonUtility.ToJson(UserPetData);
    }

    /// <summary>
    /// Each pet goes through the full paid UpgradePet path, spell and material checks included. A
    /// pet can therefore stay unchanged, and an error notice can show for each pet that fails.
    /// </summary>
    public void UnlockAllPet()
    {

        foreach (var pet in UserPetData.Datas)
        {
            UpgradePet(pet);
        }

    }

    public bool UnLockPet(PetInfor petInfor)
    {
        return UpgradePet(petInfor);
    }

    /// <summary>
    /// Stores the chosen pet id and copies its current level's HP, crit and damage values into
    /// PrefData as bonuses. An unknown id sets all four to 0.
    /// </summary>
    public void SetSkinWasEquiped(int idPet)
    {

        PrefData.CurrentPetID = idPet;
        var petInfor = UserPetData.GetPetInfor(idPet);
        PrefData.HpExtraPet = petInfor != null ? petInfor.CurrentLevelInfor.HP : 0;
        PrefData.CritPercentExtraPet = petInfor != null ? petInfor.CurrentLevelInfor.CritPercent : 0;
        PrefData.DmgCritExtraPet = petInfor != null ? petInfor.CurrentLevelInfor.DmgCrit : 0;
        PrefData.DmgExtraPet = petInfor != null ? petInfor.CurrentLevelInfor.Dmg : 0;

        SavePetData();
    }

 
    /// <summary>
    /// Spells are checked first, then up to three materials. An empty material id means that slot
    /// is not required. The first failing check shows its notice and returns false.
    /// </summary>
    public bool CheckCraftable(PetInfor infor)
    {
        if (PrefData.CurrentSpellsPet < infor.NextLevelInfor.Cost)
        {
            NotificationText.Instance.Show("YOU HAVEN'T GOT ENOUGH PET SPELLS!", 
                NotificationText.NoticeType.Error);
            return false;
        }
        var matNeed = infor.MaterialNeedNext;
        var canBuildFistMat = true;
        var canBuildSecondMat = true;
        var canBuildThirdMat = true;
        if (matNeed.FirstMatId != string.Empty)
        {
            canBuildFistMat = GetOwnedMaterialCount(matNeed.FirstMatId) >= matNeed.FirstMatQuantity;
        }

        if (matNeed.SecondMatId != string.Empty)
        {
            canBuildSecondMat = GetOwnedMaterialCount(matNeed.SecondMatId) >= matNeed.SecondMatQuantity;
        }
        if (matNeed.ThirdMatId != string.Empty)
        {
            canBuildThirdMat = GetOwnedMaterialCount(matNeed.ThirdMatId) >= matNeed.ThirdMatQuantity;
        }
        if(!(canBuildFistMat && canBuildSecondMat && canBuildThirdMat))
        {
            NotificationText.Instance.Show("YOU HAVEN'T GOT ENOUGH MATERIALS!",
                NotificationText.NoticeType.Error);
            return false;
        }
            
        return true;
    }

    /// <summary>
    /// Same as UpgradePet, with a PetCrafted event added on success.
    /// </summary>
    public bool CraftPet(PetInfor infor)
    {
        var result = UpgradePet(infor);
        if(result)
            EventDispatcher.Dispatch((int)GameEvent.PetCrafted, this);
        return result;
    }

    /// <summary>
    /// The level cap matches UpgradeCharacter. The check reads the passed object, while the spell
    /// cost taken comes from the stored entry's NextLevelInfor. Spells are taken first, then
    /// materials, then the level rises and the pet list is saved.
    /// </summary>
    public bool UpgradePet(PetInfor petInfor)
    {
        if (petInfor.currentLevel >= petInfor.LevelInfos.Count - 1)
        {
            return false;
        }

        var temp = UserPetData.Datas.Find(c =>c.ID == petInfor.ID );
        
        if (temp == null)
        {
            Utilities.Log("Cannot craft" + petInfor.Name); 
            return false;
        }

        if (!CheckCraftable(petInfor))
        {
           return false;
        }
        var nextLevelData = temp.NextLevelInfor;
        PrefData.UpdateSpellsPet(-nextLevelData.Cost);
        OwnedMaterials.DecreaseAmount(petInfor.MaterialNeedNext);
            temp.currentLevel++;
            SavePetData();
        Events.BuildItem(petInfor.Name, Events.Category.Pet, 1);
        EventDispatcher.Dispatch((int)GameEvent.UnlockPet, this);
        return true;
    }

    #endregion

    #region Server Setting

    /// <summary>
    /// Null while a fetch is running and after a failed one, which is how callers tell that
    /// settings are missing.
    /// </summary>
    public ServerSetting ServerSetting { get; private set; }

    /// <summary>
    /// With no actions it does nothing, not even a fetch. Non-null actions are added once each. A
    /// running fetch is stopped and restarted, and callbacks queued for it stay in the list for the
    /// new one.
    /// </summary>
    public void UpdateServerSetting(params Action[] action)
    {
        if (action != null && action.Length > 0)
        {
            foreach (var a in action)
            {
                if (a != null && !callback.Contains(a))
                {
                    callback.Add(a);
                }
            }

            if (ieUpdateServer != null)
                StopCoroutine(ieUpdateServer);
            ieUpdateServer = IEUpdateServerSetting();
            StartCoroutine(ieUpdateServer);
        }
    }

    IEnumerator ieUpdateServer;
    List<Action> callback = new List<Action>();
    /// <summary>
    /// Clears the settings before the request so readers see none while it is running. On a network
    /// error the callbacks stay queued. An exception while parsing or running a callback nulls the
    /// settings and rethrows, which ends the coroutine, and callbacks not yet removed stay queued.
    /// </summary>
    IEnumerator IEUpdateServerSetting()
    {
        ServerSetting = null;
        using(var www = new WWW(StaticParam.ServerAPI))
        {
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Utilities.Log(www.error);
                ieUpdateServer = null;
                yield break;
            }

            Utilities.Log(www.text);
            try
            {
                ServerSetting = JsonUtility.FromJson<ServerSetting>(www.text);
                ShopPackData.UpdateFromServer(ServerSetting?.Packs);
                if(ServerSetting != null && callback != null && callback.Count > 0)
                {
                    // Runs callbacks newest first and removes each before it runs, so one that
                    // fetches again stays queued for that fetch; on a network error they stay
                    // queued for the next fetch.
                    for (int i = callback.Count - 1; i >= 0; i--)
                    {
                        var c = callback[i];
                        callback.RemoveAt(i);
                        if (c != null)
                            c();
                        ieUpdateServer = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ServerSetting = null;
                Utilities.Log(ex.ToString());
                ieUpdateServer = null;
                throw;
            }
        }
    }

    /// <summary>
    /// Without settings it queues itself and fetches, so it runs again once they arrive. The plain
    /// server message shows only when no update popup was raised.
    /// </summary>
    public void ShowServerMessage()
    {
        if (DataManager.instance == null)
            return;
        if (DataManager.instance.ServerSetting == null)
        {
            DataManager.instance.UpdateServerSetting(ShowServerMessage);
            return;
        }
        var serverSetting = DataManager.instance.ServerSetting;

        if (!HasNewVersion(serverSetting) && !string.IsNullOrEmpty(serverSetting.Message))
        {
            Popup.Instance.ShowConfirmPopup(null, serverSetting.Message, true, "Notice");
        }
    }


    /// <summary>
    /// System.Version compares numerically by component, so 1.2.10 counts as newer than 1.2.9, and
    /// a malformed version string throws. The store ids are updated before the popup. ForceUpdate
    /// shows a single-button confirm; otherwise the popup offers Update and Skip.
    /// </summary>
    bool HasNewVersion(ServerSetting setting)
    {
        var newVersion = new Version(setting.Version);
        var currentVersion = new Version(Utilities.GetGameVersion());
        if (newVersion > currentVersion)
        {
            Utilities.Log("New Server Version: " + setting.Version);
            // Every new version should be updated about Android and iOS app ID
            if (!string.IsNullOrEmpty(setting.AppAndroidID))
            {
                StaticParam.AppAndroidId = setting.AppAndroidID;
            }
            if (!string.IsNullOrEmpty(setting.AppIosID))
            {
                StaticParam.AppiOSId = setting.AppIosID;
            }
   
            var notification = !string.IsNullOrEmpty(setting.Message) ? setting.Message : string.Format("Please update new version {0}", newVersion);
            if (setting.ForceUpdate)
                Popup.Instance.ShowConfirmPopup(Utilities.ShowAppInStore, notification, true, "New Version");
            else
            {
                Popup.Instance.ShowConfirmPopup(Utilities.ShowAppInStore, null, notification, "New Version", true, "Update", "Skip");
            }
            return true;
        }
        return false;
    }


    #endregion

    #region TriggerMessage

    /// <summary>
    /// Serializable so JsonUtility can write it into the PushedTrigger string.
    /// </summary>
    [Serializable]
    public class TriggerQueue
    {
        public string UserID;
        public string TriggerKey;
        public TriggerQueue(string id, string key)
        {
            UserID = id;
            TriggerKey = key;
        }
    }
    /// <summary>
    /// queueTriggers holds triggers waiting to be sent. pushedTriggers holds sent ones and mirrors
    /// PrefData.PushedTrigger, which stores them as JSON joined by '|'.
    /// </summary>
    List<TriggerQueue> queueTriggers;
    List<TriggerQueue> pushedTriggers;

    /// <summary>
    /// Appends to memory and to the stored string, which gains a trailing '|' after each item.
    /// </summary>
    public void AddPushedTrigger(TriggerQueue item)
    {
        if (item == null)
            return;
        pushedTriggers.Add(item);        
        PrefData.PushedTrigger += JsonUtility.ToJson(item) + "|";
    }

    /// <summary>
    /// Only keys listed in RemoteData's TriggerKey are queued. The sent list is loaded from
    /// PrefData on first use. A key already queued or already sent is not added again. The queue is
    /// pushed whether or not this key was handled.
    /// </summary>
    public void PushTrigger(string key)
    {
        var isHandling = RemoteData.Instance.TriggerKey != null && RemoteData.Instance.TriggerKey.Contains(key);

        if (isHandling)
        {
            if (pushedTriggers == null)
            {
                pushedTriggers = new List<TriggerQueue>();
                if (!string.IsNullOrEmpty(PrefData.PushedTrigger))
                {
                    var strs = PrefData.PushedTrigger.Split('|');
                    if (strs != null && strs.Length > 0)
                    {
                        foreach (var str in strs)
                        {
                            var item = JsonUtility.FromJson<TriggerQueue>(str);
                            if (item != null)
                            {
                                pushedTriggers.Add(item);
                            }
                        }
                    }
                }
            }

            if (queueTriggers != null)
            {
                var isExisted = queueTriggers.Find(i => i.TriggerKey.Equals(key));    // Looking for existed TriggerQueued
                if(isExisted == null)   // if Marching not found
                {
                    var isPushed = pushedTriggers.Find(i => i.TriggerKey.Equals(key));    // Looking for existed Pushed trigger
                    if(isPushed == null)    // if Marching not found
                    {
                        queueTriggers.Add(new TriggerQueue(GameCenter.Instance.GetUserId(), key));
                    }
                }
            }
            else
            {
                queueTriggers = new List<TriggerQueue>();
                if (pushedTriggers.Find(i => i.TriggerKey.Equals(key)) == null)
                    queueTriggers.Add(new TriggerQueue(GameCenter.Instance.GetUserId(), key));
            }
        }
        PushQueueTrigger();
    }

    /// <summary>
    /// One request at a time, guarded by iePushTrigger. After a success the call comes back with
    /// remove0 true: the head is recorded as sent and dropped, and an empty queue fetches new
    /// messages instead. Without network the queue waits for the next PushTrigger call.
    /// </summary>
    private void PushQueueTrigger(bool remove0 = false)
    {
        if (queueTriggers != null && queueTriggers.Count > 0 && iePushTrigger == null)
        {
            if (remove0)
            {
                AddPushedTrigger(queueTriggers[0]);
                queueTriggers.RemoveAt(0);
                if (queueTriggers.Count == 0)
                {
                    FetchNewMessage();
                    return;
                }
            }

            if (!Utilities.IsNetworkAvailable())
                return;

            var trigger = queueTriggers[0];
            iePushTrigger = IEPushTrigger(trigger, PushQueueTrigger);
            StartCoroutine(iePushTrigger);
        }
    }


    public void FetchNewMessage()
    {
        CloudManager.Instance.FetchNewMessage(() =>
        {
            EventDispatcher.Dispatch(EventKey.OnGotNewMessage);
        });
    }

    IEnumerator iePushTrigger;
    /// <summary>
    /// On failure the guard is cleared without calling back, so the head stays queued and is
    /// retried by the next PushTrigger.
    /// </summary>
    IEnumerator IEPushTrigger(TriggerQueue trigger, Action<bool> callback)
    {
        var url = string.Format("https://v2.trigger-service.example/api/swordman/trigger?device={0}&key={1}", trigger.UserID, trigger.TriggerKey);
        
        using (var ww = new WWW(url))
        {
            yield return ww;

            if (!string.IsNullOrEmpty(ww.error))
            {
                Debug.LogError(string.Format("[TriggerMessage] Push Failed! {0}:{1}", trigger.UserID, trigger.TriggerKey));
                iePushTrigger = null;
            }
            else
            {
                iePushTrigger = null;
                if (callback != null)
                {
                    callback(true);
                }
            }
        }
    }
    #endregion

    #region Weapon Equip Asset Ingame
    [Header("Weapon Equip Asset Ingame")]
    public WeaponEquipAsset[] WeaponEquipAssetData;
    #endregion

    /// <summary>
    /// Slot 1 reads CurrentSword1; any other number reads CurrentSword2.
    /// </summary>
    public WeaponInfor GetWeaponData(int swordSlot)
    {
        int id = swordSlot == 1 ? PrefData.CurrentSword1 : PrefData.CurrentSword2;
        return GetWeaponDataWithID(id);
    }

    /// <summary>
    /// Looks up by numeric n_Id; the overload below matches the string Id instead.
    /// </summary>
    public WeaponInfor GetWeaponDataWithID(int id)
    {
        return UserWeaponData.Datas.Find(w => w.n_Id == id);
    }
    public WeaponInfor GetWeaponDataWithID(string id)
    {
        return UserWeaponData.Datas.Find(w => w.Id == id);
    }

    #region Wepaon Data

    /// <summary>
    /// On a first run, weapon 1 is seeded, plus weapon 6 once the tutorial is played, then saved.
    /// The line after that reads PrefData.OwnedWeaponData in every case, so the seed reaches
    /// OwnedWeapons only through what SaveData stores there. UserWeaponData is then a fresh asset
    /// copy, without owned state until the merge.
    /// </summary>
    public void LoadWeaponData()
    {
        if (OwnedWeapons == null)
            OwnedWeapons = new OwnedWeaponData();

        if (!PrefData.HasWeaponData || string.IsNullOrEmpty(PrefData.OwnedWeaponData))
        {
            OwnedWeapons.InitWithId(1, 0);
            if (PrefData.PlayedTutorial && !IsOwnedWeapon(6))
            {
                OwnedWeapons.InitWithId(6, 0);
            }
            OwnedWeapons.SaveData();
        }

        OwnedWeapons = JsonUtility.FromJson<OwnedWeaponData>(PrefData.OwnedWeaponData);
        UserWeaponData = Instantiate(Resources.Load<GWeaponData>("Data/WeaponData"));
    }

    /// <summary>
    /// Copies each owned weapon's level, current skin and owned skins onto the matching asset
    /// entry. Owned ids with no asset entry are skipped. Values are only set, never cleared.
    /// </summary>
    public void MergeUserWeaponData()
    {
        foreach (var w in OwnedWeapons.Weapons)
        {
            var weapon = UserWeaponData.Datas.Find(wea => wea.n_Id == w.n_Id);
            if(weapon == null)
                continue;

            weapon.currentLevel = w.currentLevel;
            weapon.CurrentSkinId = w.currentSkin;
            foreach (var skin in w.skins)
            {
                var weaponSkin = weapon.ListWeaponSkin.Find(i => i.Id == skin);
                if(weaponSkin == null)
                    continue;
                weaponSkin.IsOwn = true;
            }
        }

        // Sorting by a bool descending puts owned weapons (level 0 or higher) and weapon 6 first.
        // LINQ ordering is stable, so each group keeps asset order.
        UserWeaponData.Datas = UserWeaponData.Datas.OrderByDescending(w => (w.currentLevel >= 0 || w.n_Id == 6)).ToList();
    }

    /// <summary>
    /// A weapon with a CraftDuration gets only a start time recorded and is finished later through
    /// ForceCraft. An instant craft records ownership now. Both paths take materials and the
    /// level-0 spell cost at once.
    /// </summary>
    public void CraftWeapon(WeaponInfor weapon)
    {
        var userWeapon = UserWeaponData.Datas.Find(w => w.n_Id == weapon.n_Id);
        if (userWeapon == null)
        {
            Utilities.Log("Cannot craft" + weapon.Name);
            return;
        }

        if (weapon.CraftDuration > 0)
        {
            PrefData.SetWeaponCrafting(weapon.n_Id, Utilities.GetCurrentUnixTime());
        }
        else
        {
            // The tutorial equips weapon 6 in slot 2 right after an instant craft.
            if (GameManager.Instance.gameMode == GameMode.Tutorial && userWeapon.n_Id == 6)
            {
                PrefData.CurrentSword2 = 6;
                LoadCurrentSwords();
            }
            SaveWeaponOwned(userWeapon.n_Id);
        }
        
        OwnedMaterials.DecreaseAmount(userWeapon);
        PrefData.UpdateSpellsSword(-weapon.LevelInfors[0].Cost);
        Events.BuildItem(weapon.Name, Events.Category.Weapon, 1);
        
    }

    /// <summary>
    /// Finishes a craft. The crafting record is cleared, level 0 is set on both objects and
    /// ownership is saved. Weapon 6 goes into slot 2 in any mode. onFinish runs before the
    /// analytics and events.
    /// </summary>
    public void ForceCraft(WeaponInfor weaponInfor, Action onFinish = null)
    {
        PrefData.DeleteWeaponCrafting(weaponInfor.n_Id);

        var userWeapon = UserWeaponData.Datas.Find(w => w.n_Id == weaponInfor.n_Id);
        userWeapon.currentLevel = 0;
        weaponInfor.currentLevel = 0;
        SaveWeaponOwned(weaponInfor.n_Id);
        
        if (weaponInfor.n_Id == 6)
        {
            PrefData.CurrentSword2 = 6;
            LoadCurrentSwords();
        }
        
        Debug.LogFormat("Force craft {0} {1}",weaponInfor.Name, weaponInfor.currentLevel);
        
        onFinish?.Invoke();
        Events.BuildItem(weaponInfor.Name, Events.Category.Weapon, 1);
        EventDispatcher.Dispatch((int) GameEvent.UnlockNewWeapon);
        EventDispatcher.Dispatch(EventKey.OnUpdateAchievement);
    }

    /// <summary>
    /// The spell cost is that of level currentLevel + 1. Material ids come from
    /// GetNextLevelMaterialNeed(currentLevel), while the quantities compared come from
    /// GetCurrentMaterialNeed(). notify is empty on success. Callers must rule out the top level
    /// first, as UpgradeWeapon does.
    /// </summary>
    public bool CheckUpgradable(WeaponInfor userWeapon, out string notify)
    {
        var spellPrice = userWeapon.LevelInfors[userWeapon.currentLevel + 1].Cost;
        if (spellPrice > PrefData.CurrentSpellsSword)
        {
            Utilities.Log("not enough spells");
            notify = "Not enough Spells Sword";
            return false;
        }
        var matNeed = userWeapon.GetNextLevelMaterialNeed(userWeapon.currentLevel);
        
        bool canBuildFistMat = true, canBuildSecondMat = true, canBuildThirdMat = true;
        
        if (matNeed.FirstMatId != string.Empty)
        {
            canBuildFistMat = GetOwnedMaterialCount(matNeed.FirstMatId) >= userWeapon.GetCurrentMaterialNeed().FirstMatQuantity;
        }
        
        if (matNeed.SecondMatId != string.Empty)
        {
            canBuildSecondMat = GetOwnedMaterialCount(matNeed.SecondMatId) >= userWeapon.GetCurrentMaterialNeed().SecondMatQuantity;
        }
        
        if (matNeed.ThirdMatId != string.Empty)
        {
            canBuildThirdMat = GetOwnedMaterialCount(matNeed.ThirdMatId) >= userWeapon.GetCurrentMaterialNeed().ThirdMatQuantity;
        }

        if (!(canBuildFistMat && canBuildSecondMat && canBuildThirdMat))
        {
            notify = "Not enough material";
            return false;
        }

        notify = string.Empty;
        return true;
    }

    /// <summary>
    /// Materials are taken before the GetDecision roll, so a failed roll uses up materials but not
    /// spells. On success the spell price is read at the old level before userWeapon.currentLevel
    /// rises.
    /// </summary>
    public bool UpgradeWeapon(WeaponInfor weapon)
    {
        if (weapon.currentLevel >= weapon.LevelInfors.Count - 1)
        {
            return false;
        }

        var userWeapon = UserWeaponData.Datas.Find(w => w.n_Id == weapon.n_Id);

        if (userWeapon == null)
        {
            Utilities.Log("Cannot craft" + weapon.Name);
            NotificationText.Instance.Show("SOMETHING WENT WRONG!",NotificationText.NoticeType.Error);
            return false;
        }

        string notify;
        if (!CheckUpgradable(weapon, out notify))
        {
            if(notify != string.Empty)
                NotificationText.Instance.Show(notify,NotificationText.NoticeType.Error);
            return false;
        }
        
        OwnedMaterials.DecreaseAmount(userWeapon, userWeapon.currentLevel + 1);
        if (Utilities.GetDecision(100))
        {
            OwnedWeapons.UpdateWeapon(userWeapon.n_Id, userWeapon.currentLevel + 1);
            int spellPrice = weapon.LevelInfors[weapon.currentLevel + 1].Cost;
            PrefData.UpdateSpellsSword(-spellPrice);

            // Analytics
            Events.UpgradeItem(weapon.Name + weapon.currentLevel, Events.Category.Weapon, 1);
            Utilities.Log("upgradeSword Success");
                
            if (userWeapon.currentLevel < userWeapon.LevelInfors.Count)
            {
                userWeapon.currentLevel++;
            }
            return true;
        }
        else
        {
            Utilities.Log("UpgradeSword fail by rate");
            NotificationText.Instance.Show("UPGRADE FAIL!",NotificationText.NoticeType.Error);
            return false;
        }
    }

    /// <summary>
    /// True as soon as any weapon can be crafted or upgraded.
    /// </summary>
    public bool HasWeaponCraftNotification()
    {
        for (int i = 0; i < UserWeaponData.Datas.Count; i++)
        {
            if(UserWeaponData.Datas[i].CheckCraftable() || 
                UserWeaponData.Datas[i].CheckUpgradable())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An owned weapon gets UpdateWeapon with the given level, and a new one goes through
    /// AddNewWeapon. The merge then pushes the result into UserWeaponData.
    /// </summary>
    public void SaveWeaponOwned(int id, int skinID = 1, int level = 0)
    {
        if (level < 0)
        {
            return;
        }

        var temp = UserWeaponData.Datas.Find(i => i.n_Id == id);
        if (temp == null)
        {
            return;
        }
        
        if(IsOwnedWeapon(id))
            OwnedWeapons.UpdateWeapon(id, level);
        else 
            OwnedWeapons.AddNewWeapon(id, 1);
        MergeUserWeaponData();
    }

    /// <summary>
    /// The id must already be owned; otherwise nothing changes.
    /// </summary>
    public void SaveWeaponSkin(int id, int skinID)
    {
        var last = OwnedWeapons.Weapons.Find(i => i.n_Id == id);
        if (last == null)
        {
            return;
        }

        last.SaveSkin(skinID);
        OwnedWeapons.SaveData();
        MergeUserWeaponData();
        
    }

    /// <summary>
    /// Sets only which owned skin is current, then saves and merges.
    /// </summary>
    public void SaveCurrentWeaponSkin(int id, int currentSkin = 1)
    {
        var last = OwnedWeapons.Weapons.Find(i => i.n_Id == id);
        if (last == null)
        {
            return;
        }

        last.SaveCurrentSkin(currentSkin);
        OwnedWeapons.SaveData();
        MergeUserWeaponData();
    }

    public bool IsOwnedWeapon(int id)
    {
        return OwnedWeapons.Weapons.Find(i => i.n_Id == id) != null;
    }

    /// <summary>
    /// Mirrors UnlockCharacterSkin. An owned skin returns false, a currency other than Diamond or
    /// Coin skips payment, and the new skin becomes current. Saving goes through SaveWeaponSkin.
    /// </summary>
    public bool UnlockWeaponSkin(int weaponID, int skinID, SMCurreny currency)
    {
        if (weaponID == -1 || skinID == -1)
            return false;

        var weapon = UserWeaponData.Datas.Find( x => x.n_Id == weaponID );
        var skin = weapon.ListWeaponSkin.Find( x => x.Id == skinID );
        var skinInfo = weapon.ListWeaponSkin.Find( x => x.Id == skinID );
        
        if (skinInfo == null)
        {
            Debug.LogError("Null SkinState or SkinInfo by ID");
            return false;
        }
        if (skin.IsOwn)
            return false;

        if (currency == SMCurreny.Diamond)
        {
            if (PrefData.CurrentGem < skinInfo.Cost)
            {
                NotificationText.Instance.Show("YOU HAVEN'T GOT ENOUGH GEMS!",NotificationText.NoticeType.Error);
                return false;
            }
            Debug.Log("Unlock gem");
            PrefData.UpdateGem(-skinInfo.Cost);
        }
        else if (currency == SMCurreny.Coin)
        {
            if (PrefData.CurrentCoin < skinInfo.Cost)
            {
                NotificationText.Instance.Show("YOU HAVEN'T GOT ENOUGH COINS!",NotificationText.NoticeType.Error);
                return false;
            }
            Debug.Log("Unlock coin");
            PrefData.UpdateCoin(-skinInfo.Cost);
        }

        skin.IsOwn = true;
        weapon.CurrentSkinId = skinID;
        //save weapon data
        SaveWeaponSkin(weapon.n_Id, skin.Id);
        
        EventDispatcher.Dispatch(EventKey.OnNewWeaponSkinUnlocked);
        return true;
    }
    
    public WeaponInfor GetWeapon(int ID)
    {
        return UserWeaponData.GetWeapon(ID);
    }

    #endregion
}
