using Sydelio.Common;
using TMPro;
using UnityEngine;

/// <summary>
/// The story map on the home screen, one zone at a time: its levels, the last one the boss level,
/// then the zone's special map. Zones and levels are open as DataManager.MapData says, each level
/// shows a star per completed mission, and the hero stands on the level last played. The previous
/// and next buttons move between zones.
/// </summary>
public class StoryMapSelection : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI txtZoneName;
    [SerializeField] private TextMeshProUGUI txtZoneStars;
    [SerializeField] private ButtonBase btnPrevZone;
    [SerializeField] private ButtonBase btnNextZone;
    [SerializeField] private Transform levelContainer;
    [SerializeField] private Transform currentCharacter;

    [Header("Item prefabs")]
    [SerializeField] private GameObject normalItemPrefab;
    [SerializeField] private GameObject bossItemPrefab;
    [SerializeField] private GameObject specialItemPrefab;

    /// <summary>
    /// The zone on screen, from 1.
    /// </summary>
    private int shownZone;
    private bool started;
    private bool dirty;

    private void Start()
    {
        btnPrevZone.onClick.AddListener(OnButtonPrevZoneClicked);
        btnNextZone.onClick.AddListener(OnButtonNextZoneClicked);
        EventDispatcher.AddListener((int) GameEvent.OnUnlockNewLevel, MarkDirty);
        EventDispatcher.AddListener(EventID.OnEquippedCharacter, MarkDirty);
        EventDispatcher.AddListener(EventKey.OnTicketChange, MarkDirty);
        // Start runs after every Awake, so the boot has loaded the map and mission data by now.
        started = true;
        ShowZone(PrefData.CurrentZone);
    }

    /// <summary>
    /// The home UI is switched on again after a run: the stars and unlocks may have changed, and
    /// the map goes to the zone just played.
    /// </summary>
    private void OnEnable()
    {
        if (started)
        {
            ShowZone(PrefData.CurrentZone);
        }
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener((int) GameEvent.OnUnlockNewLevel, MarkDirty);
        EventDispatcher.RemoveListener(EventID.OnEquippedCharacter, MarkDirty);
        EventDispatcher.RemoveListener(EventKey.OnTicketChange, MarkDirty);
    }

    /// <summary>
    /// Unlocking every map raises one event per level, so the map is redrawn once, on the next
    /// frame.
    /// </summary>
    private void Update()
    {
        if (dirty)
        {
            ShowZone(shownZone);
        }
    }

    private void MarkDirty()
    {
        dirty = true;
    }

    private void OnButtonPrevZoneClicked()
    {
        ShowZone(shownZone - 1);
    }

    private void OnButtonNextZoneClicked()
    {
        ShowZone(shownZone + 1);
    }

    private void ShowZone(int zone)
    {
        dirty = false;
        var maps = DataManager.instance.MapData.ListMap;
        var missions = DataManager.instance.MissionData.ListMissionData;
        shownZone = Mathf.Clamp(zone, 1, Mathf.Min(maps.Count, missions.Count));
        var map = maps[shownZone - 1];
        var zoneMissions = missions[shownZone - 1];
        var zoneOpen = map.Unlocked && !map.IsComingSoon;

        txtZoneName.text = map.IsComingSoon ? $"{map.Name} (Coming Soon)" : map.Unlocked ? map.Name : $"{map.Name} (Locked)";
        var maxStars = 0;
        zoneMissions.ListLevelMission.ForEach(l => maxStars += l.ListMission.Count);
        txtZoneStars.text = $"Stars {zoneMissions.GetTotalStars()}/{maxStars}";

        // The hero is taken back before the items are cleared, or it would be cleared with them.
        currentCharacter.SetParent(transform, false);
        currentCharacter.gameObject.SetActive(false);
        levelContainer.ClearChilds();

        StoryMapNormalItem selected = null;
        foreach (var levelInfo in map.LevelInfomation)
        {
            var levelMission = zoneMissions.ListLevelMission.Find(l => l.level == levelInfo.level);
            if (levelMission == null)
            {
                Utilities.Log($"No missions for level {shownZone}-{levelInfo.level}");
                continue;
            }

            var isBoss = levelInfo.level == GameConfig.StoryMapLevelBoss;
            var go = (isBoss ? bossItemPrefab : normalItemPrefab).Spawn(levelContainer);
            go.name = $"Level{shownZone}-{levelInfo.level}";
            go.transform.localScale = Vector3.one;
            var item = go.GetComponent<StoryMapNormalItem>();
            var locked = !zoneOpen || !levelInfo.Unlocked;
            item.UpdateData(levelMission, locked, levelInfo.MapEnemies.ToArray());
            if (isBoss)
            {
                ((StoryMapBossItem) item).ShowBossIcon(true);
            }

            if (!locked && shownZone == PrefData.CurrentZone && levelInfo.level == PrefData.CurrentLevel)
            {
                selected = item;
            }
        }

        var special = specialItemPrefab.Spawn(levelContainer);
        special.name = $"Special{shownZone}";
        special.transform.localScale = Vector3.one;
        special.GetComponent<StoryMapSpecialItem>().UpdateData((ZoneName) shownZone, !zoneOpen);

        if (selected != null)
        {
            currentCharacter.gameObject.SetActive(true);
            selected.SetSelected(currentCharacter);
            var hero = DataManager.instance.GetCharacter(PrefData.CurrentCharacter);
            Global.Instance.PrefabCache.UpdateCharacterUI(currentCharacter, PrefData.CurrentCharacter, hero != null ? hero.CurrentSkinId : 1);
        }

        btnPrevZone.SetState(shownZone > 1);
        btnNextZone.SetState(shownZone < Mathf.Min(maps.Count, missions.Count));
    }
}
