using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sydelio.Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a game: it builds the chosen mode's level from its map data (a section after another, each
/// with its ground, enemies, boss and the gate that leads on), places the hero, follows it with the
/// camera, opens a section's gate once its enemies are dead, and ends the run in a win, a loss or a
/// return home, saving what was collected.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    public bool IsUIBusy;
    public LayerMask _groundMask;
    public LayerMask _characterMask;
    public Camera MainCamera;
    public Transform TextEffectAreaTran;
    public Transform DropItemsTran;
    public ButtonController ButtonController;
    public int CurrentZone;
    public int CurrentLevel;

    [Header("Level")]
    [SerializeField] private Transform levelRoot;
    [SerializeField] private PlayerController player;
    [SerializeField] private BackgroundManager backgroundManager;
    [SerializeField] private GameObject enemyPrefab;
    [SerializeField] private GameObject bossPrefab;
    [SerializeField] private GameObject gatePrefab;
    [SerializeField] private GameObject finishGatePrefab;
    [SerializeField] private float sectionLength = 30f;
    [SerializeField] private float sectionSpacing = 100f;
    [SerializeField] private Vector3 cameraOffset = new Vector3(0f, 2f, -10f);

    /// <summary>
    /// One stretch of the level: its enemies and boss, the gate the hero arrives by (none in the
    /// first) and the gate that leads on (the finish gate in the last).
    /// </summary>
    private class Section
    {
        public GameObject root;
        public readonly List<Enemy> enemies = new List<Enemy>();
        public Boss boss;
        public LevelGate entry;
        public LevelGate exit;
    }

    private readonly List<Section> sections = new List<Section>();
    private Section currentSection;
    private int runCoins;
    private int runCandies;
    private int runMiniModeItems;
    private bool runSaved;
    private bool tutorialLevelPlayed;
    private Vector3 shakeOffset;
    private Color cameraColor;
    private bool cameraGray;

    /// <summary>
    /// The play mode is kept by Global; this reads and sets it there.
    /// </summary>
    public GameMode gameMode
    {
        get => Global.Instance.GameMode;
        set => Global.Instance.SetGameMode(value);
    }

    /// <summary>
    /// The game state is kept by Global; this reads and sets it there.
    /// </summary>
    public GameState gameState
    {
        get => Global.Instance.GameState;
        set => Global.Instance.SetGameState(value);
    }

    #region Unity

    private void Awake()
    {
        Instance = this;
        if (_groundMask.value == 0)
        {
            _groundMask = LayerMask.GetMask("Ground");
        }
        if (_characterMask.value == 0)
        {
            _characterMask = LayerMask.GetMask("Character");
        }
        EventDispatcher.AddListener(EventID.EnemyDie, OnEnemyDie);
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener(EventID.EnemyDie, OnEnemyDie);
    }

    /// <summary>
    /// A level built while the in-game scene was off starts with its first section on the first
    /// frame of play, once its objects are awake.
    /// </summary>
    private void Update()
    {
        if (currentSection == null && sections.Count > 0)
        {
            EnterSection(sections[0]);
        }
    }

    private void LateUpdate()
    {
        if (currentSection == null || gameState == GameState.HomeUIs)
        {
            return;
        }
        MainCamera.transform.position = player.transform.position + cameraOffset + shakeOffset;
    }

    #endregion

    #region Start a game

    public void GoToStoryModeGamePlay()
    {
        StartGame(GameMode.StoryMode, PrefData.CurrentZone, PrefData.CurrentLevel);
    }

    /// <summary>
    /// A zone's special map is its last level, the boss level.
    /// </summary>
    public void GoToSpecialModeGamePlay(int zone)
    {
        StartGame(GameMode.SpecialMode, zone, 10);
    }

    /// <summary>
    /// The mini mode chosen on the mini-mode panel plays the zone 1 map of its number (1 to 3),
    /// against its countdown.
    /// </summary>
    public void GoToMiniModeGamePlay()
    {
        PrefData.MiniModePlayedTimes++;
        StartGame(GameMode.MiniMode, 1, (int)Menu.Instance.MinimodePanel.currentMode + 1);
    }

    /// <summary>
    /// The tutorial level, on level 1-1's map. Back home the mode stays Tutorial through the guided
    /// steps (weapon 6 is crafted only then); their last step, Play on level 1-1, starts that story
    /// level.
    /// </summary>
    public void GoTutorialGamePlay()
    {
        if (tutorialLevelPlayed)
        {
            StartGame(GameMode.StoryMode, PrefData.CurrentZone, PrefData.CurrentLevel);
            return;
        }
        StartGame(GameMode.Tutorial, 1, 1);
    }

    private void StartGame(GameMode mode, int zone, int level)
    {
        gameMode = mode;
        CurrentZone = zone;
        CurrentLevel = level;
        CanvasLoading.Instance.LoadingIn(LoadLevel);
    }

    private void LoadLevel()
    {
        ClearLevel();
        Time.timeScale = 1f;
        runCoins = 0;
        runCandies = 0;
        runMiniModeItems = 0;
        runSaved = false;
        StaticParam.CountRevive = 0;
        GameStats.instance.ResetStats();

        string path = $"Data/MapData/level{CurrentZone}-{CurrentLevel}";
        var map = Resources.Load<MapInformation>(path);
        if (map == null)
        {
            Debug.LogError("No map data at " + path);
        }
        BuildMap(map);

        player.Setup(new Vector3(3f, 0f, 0f), levelRoot);
        backgroundManager.UpdateIngameBackground();
        SetupIngamePanel();
        MenuEndGame.Instance.ShowIngamePanel();
        ButtonController.Show();
        SetCameraGray(false);
        MainCamera.transform.position = player.transform.position + cameraOffset;
    }

    private void SetupIngamePanel()
    {
        var panel = MenuEndGame.Instance.IngamePanel;
        panel.BossHPBar.Hide();
        switch (gameMode)
        {
            case GameMode.MiniMode:
                panel.SetupMiniModeUI();
                break;
            case GameMode.Tutorial:
                panel.SetupTutorialModeUI();
                break;
            default:
                panel.SetupStoryModeUI(CurrentZone, CurrentLevel);
                break;
        }
    }

    #endregion

    #region Level

    /// <summary>
    /// Lays the map's sections out along x, sectionSpacing apart, each on its own ground. A map with
    /// no section is one empty stretch to the finish gate.
    /// </summary>
    private void BuildMap(MapInformation map)
    {
        var mapObject = new GameObject($"Map {CurrentZone}-{CurrentLevel}");
        mapObject.SetActive(false);
        mapObject.transform.SetParent(levelRoot, false);
        mapObject.AddComponent<MapController>().ZoneName = (ZoneName)CurrentZone;

        int count = map != null ? Mathf.Max(1, map.Sections.Count) : 1;
        for (int i = 0; i < count; i++)
        {
            var data = map != null && i < map.Sections.Count ? map.Sections[i] : null;
            sections.Add(BuildSection(i, data, i == count - 1, mapObject.transform));
        }
        for (int i = 0; i + 1 < count; i++)
        {
            sections[i].exit._nextGate = sections[i + 1].entry;
        }
        mapObject.SetActive(true);
    }

    /// <summary>
    /// Built inactive, so that its enemies and boss wake only when the hero enters it. The enemies
    /// stand evenly along the ground, the boss near its end before the exit gate.
    /// </summary>
    private Section BuildSection(int index, MapSection data, bool last, Transform parent)
    {
        var section = new Section { root = new GameObject($"Section {index + 1}") };
        section.root.SetActive(false);
        section.root.transform.SetParent(parent, false);
        float start = index * sectionSpacing;

        var ground = new GameObject("Ground");
        ground.layer = LayerMask.NameToLayer("Ground");
        ground.transform.SetParent(section.root.transform, false);
        ground.transform.position = new Vector3(start + sectionLength / 2f, -0.5f, 0f);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(sectionLength, 1f);

        if (index > 0)
        {
            section.entry = MakeGate(gatePrefab, section.root.transform, start + 3f, GateType.AutoTranferArea);
        }

        bool hasBoss = data != null && data.Boss != null && data.Boss.Id != EnemyTypeID.E0;
        var enemies = data != null ? data.Enemies : new List<MapEnemy>();
        float from = start + 8f;
        float span = sectionLength - (hasBoss ? 20f : 12f);
        for (int i = 0; i < enemies.Count; i++)
        {
            var enemy = Instantiate(enemyPrefab, section.root.transform).GetComponent<Enemy>();
            enemy.id = enemies[i].Id;
            enemy.name = enemies[i].Id.ToString();
            enemy.transform.position = new Vector3(from + span * (i + 0.5f) / enemies.Count, 0f, 0f);
            section.enemies.Add(enemy);
        }

        section.exit = last
            ? MakeGate(finishGatePrefab, section.root.transform, start + sectionLength - 2f, GateType.Finish)
            : MakeGate(gatePrefab, section.root.transform, start + sectionLength - 2f, GateType.ChangeArea);
        if (last)
        {
            section.exit.gameObject.tag = "FinishGate";
        }

        if (hasBoss)
        {
            section.boss = MakeBoss(data.Boss.Id, section.root.transform, start + sectionLength - 8f);
            section.boss.FinishGate = section.exit.gameObject;
        }
        return section;
    }

    private LevelGate MakeGate(GameObject prefab, Transform parent, float x, GateType type)
    {
        var gate = Instantiate(prefab, parent).GetComponent<LevelGate>();
        gate.Type = type;
        gate._nextGate = null;
        gate.name = type == GateType.Finish ? "FinishGate" : "Gate";
        gate.transform.position = new Vector3(x, 1.5f, 0f);
        var box = gate.GetComponent<BoxCollider2D>();
        box.size = new Vector2(2f, 3f);
        box.isTrigger = true;

        if (gate.GetInsideButton && type != GateType.ChangeArea)
        {
            // Only a gate that is entered by its button shows one.
            gate.GetInsideButton.SetActive(false);
        }
        else if (gate.GetInsideButton)
        {
            // The enter button: the engine's tap on its collider (GateButton) or a tap on its button.
            var enter = gate.GetInsideButton;
            enter.transform.localPosition = new Vector3(0f, 2.5f, 0f);
            var area = enter.GetComponent<Collider2D>() ?? enter.AddComponent<CircleCollider2D>();
            area.isTrigger = true;
            var button = enter.GetComponent<Button>() ?? enter.AddComponent<Button>();
            button.onClick.AddListener(() => PlayerController.Instance.GoGate(gate));
        }
        return gate;
    }

    /// <summary>
    /// The boss's collider is its trigger on the Boss layer, and an Enemy on the same object is the
    /// body its debuffs reach.
    /// </summary>
    private Boss MakeBoss(EnemyTypeID id, Transform parent, float x)
    {
        var bossObject = Instantiate(bossPrefab, parent);
        bossObject.name = "Boss " + id;
        bossObject.layer = LayerMask.NameToLayer("Boss");
        bossObject.transform.position = new Vector3(x, 0f, 0f);
        var box = bossObject.GetComponent<BoxCollider2D>();
        box.size = new Vector2(2f, 3f);
        box.offset = new Vector2(0f, 1.5f);
        box.isTrigger = true;
        if (!bossObject.GetComponent<Enemy>())
        {
            bossObject.AddComponent<Enemy>();
        }

        var boss = bossObject.GetComponent<Boss>();
        boss.id = id;
        boss._collider = box;
        // Its banner announces the zone's boss; the dialog form is for story talks.
        var banner = boss.CanvasAppear ? boss.CanvasAppear.GetComponent<CanvasBossAppear>() : null;
        if (banner)
        {
            banner.isBoss = true;
        }
        return boss;
    }

    /// <summary>
    /// Makes the section that holds target the one in play: the previous one is put away, this one
    /// wakes, and its exit gate shows once it has no living enemy (a boss opens its own gate).
    /// </summary>
    public void EnterSection(Transform target)
    {
        var section = sections.Find(s => target == s.root.transform || target.IsChildOf(s.root.transform));
        if (section != null)
        {
            EnterSection(section);
        }
    }

    private void EnterSection(Section section)
    {
        if (section == currentSection)
        {
            return;
        }
        if (currentSection != null)
        {
            currentSection.root.SetActive(false);
        }
        currentSection = section;
        section.root.SetActive(true);

        if (section.boss)
        {
            StartCoroutine(BossAppears(section.boss));
        }
        else if (section.enemies.Any(e => !e.IsDead))
        {
            section.exit.Hide();
        }
        else
        {
            section.exit.Show();
        }
    }

    /// <summary>
    /// The boss's HP bar shows and it starts acting once its banner has passed.
    /// </summary>
    private IEnumerator BossAppears(Boss boss)
    {
        yield return null;
        if (boss.CanvasAppear && boss.CanvasAppear.activeInHierarchy)
        {
            yield return new WaitForSeconds(1.75f);
        }
        if (!boss.IsDead)
        {
            MenuEndGame.Instance.IngamePanel.BossHPBar.setCurrentHP(boss._currentHp, boss.info.Hp);
            boss.StartAction();
        }
    }

    private void OnEnemyDie(object data)
    {
        var section = sections.Find(s => s.enemies.Contains(data as Enemy));
        if (section != null && !section.boss && section.enemies.All(e => e.IsDead))
        {
            section.exit.Show();
        }
    }

    /// <summary>
    /// The top of the ground under x, searched from fromY down to distance below it; null when
    /// there is none.
    /// </summary>
    public float? GetGroundTop(float x, float fromY, float distance)
    {
        var hit = Physics2D.Raycast(new Vector2(x, fromY), Vector2.down, distance, _groundMask);
        if (hit.collider == null || hit.collider.isTrigger)
        {
            return null;
        }
        return hit.collider.bounds.max.y;
    }

    private void ClearLevel()
    {
        StopAllCoroutines();
        sections.Clear();
        currentSection = null;
        shakeOffset = Vector3.zero;
        DropItemSystem.Instance.Clear();
        levelRoot.ClearChilds();
        TextEffectAreaTran.ClearChilds();
        MenuEndGame.Instance.IngamePanel.BossHPBar.Hide();
    }

    #endregion

    #region Loot

    public void AddCoin(int value)
    {
        runCoins += value;
        if (gameMode != GameMode.MiniMode)
        {
            MenuEndGame.Instance.IngamePanel.CollectUI.SetValue(runCoins);
        }
    }

    /// <summary>
    /// Candies are counted for the run; nothing keeps them afterwards.
    /// </summary>
    public void AddCandy(int value)
    {
        runCandies += value;
    }

    /// <summary>
    /// Reaching the season's target for the mode completes the mini-mode run.
    /// </summary>
    public void AddMiniModeItem(int value)
    {
        runMiniModeItems += value;
        MenuEndGame.Instance.IngamePanel.CollectUI.SetValue(runMiniModeItems);
        if (gameState == GameState.Playing && runMiniModeItems >= MiniModeTarget)
        {
            EndMiniMode(true);
        }
    }

    /// <summary>
    /// Saves what the run collected, once a run: the coins, the materials, and in mini mode the
    /// items toward the season's target.
    /// </summary>
    public void SaveDataIngame()
    {
        if (runSaved)
        {
            return;
        }
        runSaved = true;
        if (runCoins > 0)
        {
            PrefData.UpdateCoin(runCoins);
        }
        if (player.collectedDropItems.Count > 0)
        {
            DataManager.instance.OwnedMaterials.AddItems(player.collectedDropItems.Select(m => m.CloneWithCount(m.Count)).ToList());
            DataManager.instance.SaveOwnedMaterialsData();
        }
        if (gameMode == GameMode.MiniMode && runMiniModeItems > 0 && DataManager.instance.CurrentSeason != null)
        {
            PrefData.AddCurrentSeasonAmount(MiniModeSeason.TargetKey(Menu.Instance.MinimodePanel.currentMode), runMiniModeItems);
        }
    }

    private int MiniModeTarget
    {
        get
        {
            var season = DataManager.instance.CurrentSeason;
            return season == null ? int.MaxValue : season.GetTarget(Menu.Instance.MinimodePanel.currentMode);
        }
    }

    #endregion

    #region End of a run

    /// <summary>
    /// The hero went through the finish gate. The tutorial goes home to its guided steps, mini mode
    /// shows its result, and story and special play show the win screen with the run's rewards and
    /// the level's missions.
    /// </summary>
    public void FinishLevel()
    {
        if (gameState != GameState.Playing)
        {
            return;
        }
        switch (gameMode)
        {
            case GameMode.Tutorial:
                gameState = GameState.WinGame;
                GoHome(false);
                break;
            case GameMode.MiniMode:
                EndMiniMode(runMiniModeItems >= MiniModeTarget);
                break;
            default:
                WinLevel();
                break;
        }
    }

    private void WinLevel()
    {
        gameState = GameState.WinGame;
        bool story = gameMode == GameMode.StoryMode;
        if (story)
        {
            UpdateMissions();
            PrefData.StoryClearTimes++;
            if (!player.TookDamage)
            {
                PrefData.StoryNoTakingDamageClearTimes++;
            }
            if (runCoins == 0 && player.collectedDropItems.Count == 0)
            {
                PrefData.StoryNoCollectClearTimes++;
            }
            if (GameStats.instance.TotalKills == 0)
            {
                PrefData.StoryNoKillingClearTimes++;
            }
            EventDispatcher.Dispatch(EventKey.OnUpdateAchievement);
        }
        SaveDataIngame();

        var panel = MenuEndGame.Instance.GameWinPanel;
        panel.UpdateRewards(player.collectedDropItems, runCoins);
        if (story)
        {
            panel.UpdateMissions();
        }
        MenuEndGame.Instance.ShowGameWinPanel();
    }

    /// <summary>
    /// Ends a mini-mode run with its result: complete when the target was reached, time up
    /// otherwise (the countdown ran out).
    /// </summary>
    public void EndMiniMode(bool complete)
    {
        gameState = GameState.WinGame;
        if (complete)
        {
            PrefData.MiniModeClearTimes++;
        }
        SaveDataIngame();
        MenuEndGame.Instance.IngamePanel.CountDownTimer.Reset();
        MenuEndGame.Instance.ShowMiniResultPanel(complete ? MiniResultPanel.ShowType.Complete : MiniResultPanel.ShowType.UnComplete);
    }

    /// <summary>
    /// Adds the run to the level's missions: collected materials, kills by enemy id and coins.
    /// </summary>
    private void UpdateMissions()
    {
        var zones = DataManager.instance.MissionData.ListMissionData;
        if (CurrentZone < 1 || CurrentZone > zones.Count || CurrentLevel < 1 || CurrentLevel > zones[CurrentZone - 1].ListLevelMission.Count)
        {
            return;
        }
        foreach (var mission in zones[CurrentZone - 1].ListLevelMission[CurrentLevel - 1].ListMission)
        {
            int progress;
            switch (mission.Type)
            {
                case SMMissionType.Collection:
                    progress = player.collectedDropItems.Find(m => m.Id.Equals(mission.TargetId))?.Count ?? 0;
                    break;
                case SMMissionType.Kill:
                    progress = GameStats.instance.GetKillNumber(mission.TargetId);
                    break;
                case SMMissionType.Coin:
                    progress = runCoins;
                    break;
                default:
                    progress = 0;
                    break;
            }
            mission.CurrentAmount = Mathf.Min(mission.CurrentAmount + progress, Mathf.Max(1, mission.TargetAmount));
        }
        DataManager.instance.SaveAllMissionData();
    }

    public void Pause()
    {
        if (gameState != GameState.Playing || IsUIBusy)
        {
            return;
        }
        gameState = GameState.Pausing;
        if (gameMode == GameMode.MiniMode)
        {
            MenuEndGame.Instance.ShowMiniResultPanel(MiniResultPanel.ShowType.Pause);
        }
        else
        {
            MenuEndGame.Instance.ShowPausePanel();
        }
    }

    /// <summary>
    /// Brings the hero back with hpPercent of its HP and play resumes; the boss hears "OnGameRevival".
    /// Each revive of a run counts toward the next one's price.
    /// </summary>
    public void Revive(int hpPercent, bool withEffect)
    {
        StaticParam.CountRevive++;
        player.Revive(hpPercent, withEffect);
        Time.timeScale = 1f;
        gameState = GameState.Playing;
        ButtonController.Show();
        MenuEndGame.Instance.ShowIngamePanel();
        EventDispatcher.Dispatch("OnGameRevival", null, false);
    }

    /// <summary>
    /// Leaves the run for the home screen behind the loading curtain, keeping what was collected.
    /// With showPrebattle the equipment panel of the same level or mini mode opens again (replay,
    /// next) and the mode is kept; otherwise play returns to story mode. After the tutorial level
    /// the guided steps begin, still in tutorial mode.
    /// </summary>
    public void GoHome(bool showPrebattle)
    {
        Time.timeScale = 1f;
        SaveDataIngame();
        ButtonController.Hide();
        GameMode mode = gameMode;
        ClearLevel();
        backgroundManager.ReleaseBackground();
        MenuEndGame.Instance.HideAll();
        Global.Instance.GoHomeScene();
        // The home screen plays story mode; a replay keeps the mode for its pre-battle panel, and the
        // tutorial's guided steps keep theirs.
        if (mode == GameMode.Tutorial)
        {
            tutorialLevelPlayed = true;
        }
        else if (!showPrebattle)
        {
            gameMode = GameMode.StoryMode;
        }
        CanvasLoading.Instance.LoadingIn(() =>
        {
            if (mode == GameMode.Tutorial)
            {
                StartTutorialSteps();
            }
            else if (showPrebattle)
            {
                ShowPrebattle(mode);
            }
        });
    }

    /// <summary>
    /// The guided steps of the home screen, for a player who has not finished the tutorial.
    /// </summary>
    private static void StartTutorialSteps()
    {
        var tutorial = FindObjectOfType<TutorialControlUI>();
        if (!PrefData.PlayedTutorial && tutorial)
        {
            tutorial.UpdateStep(TutorialStep.DirectMailBox);
        }
    }

    private static void ShowPrebattle(GameMode mode)
    {
        switch (mode)
        {
            case GameMode.MiniMode:
                Menu.Instance.ShowEquipmentMiniMode(Menu.Instance.MinimodePanel.currentMode);
                break;
            case GameMode.StoryMode:
                var item = Menu.Instance.MapSelection
                    ? Menu.Instance.MapSelection.GetComponentsInChildren<StoryMapNormalItem>(true)
                        .FirstOrDefault(i => i.data != null && i.data.zone == PrefData.CurrentZone && i.data.level == PrefData.CurrentLevel)
                    : null;
                if (item)
                {
                    Menu.Instance.ShowEquipmentPanel(item);
                }
                else
                {
                    Menu.Instance.ShowEquipmentPanel();
                }
                break;
        }
    }

    #endregion

    #region Camera

    /// <summary>
    /// Level 0 is a light shake, 1 a strong one.
    /// </summary>
    public void ShakeCamera(int level = 0)
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Shake(level == 0 ? 0.15f : 0.35f, level == 0 ? 0.1f : 0.3f));
        }
    }

    private IEnumerator Shake(float duration, float strength)
    {
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            shakeOffset = new Vector3(Random.Range(-strength, strength), Random.Range(-strength, strength), 0f);
            yield return null;
        }
        shakeOffset = Vector3.zero;
    }

    /// <summary>
    /// Turns the camera's colour to its grey (game over) and back.
    /// </summary>
    public void SetCameraGray(bool gray)
    {
        if (gray == cameraGray)
        {
            return;
        }
        cameraGray = gray;
        if (gray)
        {
            cameraColor = MainCamera.backgroundColor;
            float grey = (cameraColor.r + cameraColor.g + cameraColor.b) / 3f;
            MainCamera.backgroundColor = new Color(grey, grey, grey, cameraColor.a);
        }
        else
        {
            MainCamera.backgroundColor = cameraColor;
        }
    }

    public string GetCurrentLevelName()
    {
        switch (gameMode)
        {
            case GameMode.Tutorial:
                return "tutorial";
            case GameMode.MiniMode:
                return $"mini_{CurrentLevel}";
            case GameMode.SpecialMode:
                return $"special_{CurrentZone}";
            default:
                return $"{CurrentZone}-{CurrentLevel}";
        }
    }

    #endregion
}
