// Builds the game scene in code, as the engine would load it from the scene file: the roots, the
// objects the scene holds, and their serialized fields filled as the scene fills them. Tests build
// the same scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Every table below is keyed by "Type.field" and read by Make while Fill walks the components.
    /// Most tables use the field's declaring type name, so a base-class entry such as
    /// "ButtonBase.notification" applies to every subclass. Generic types keep their arity suffix,
    /// as in "ScrollListInventory`1". ArrayChildren and Links are keyed by the component's own
    /// runtime type name instead.
    /// </summary>
    public static class SceneBuilder
    {
        /// <summary>Objects of the scene: path under its root, its components, and whether it starts active.</summary>
        private static readonly (string path, Type[] components, bool active)[] Layout =
        {
            ("Main Camera", new[] { typeof(Camera), typeof(ProCamera2D), typeof(ProCamera2DTransitionsFX) }, true),
            ("Global", new[] { typeof(Global), typeof(SpriteCache), typeof(PrefabCache) }, true),
            ("DataManager", new[] { typeof(DataManager) }, true),
            ("SoundManager", new[] { typeof(SoundManager) }, true),
            ("Ingame", new Type[0], true),
            ("Ingame/GameManager", new[] { typeof(GameManager) }, true),
            ("UI", new Type[0], true),
            ("UI/Menu", new[] { typeof(Menu) }, true),
            ("UI/HomeScene", new[] { typeof(HomeScene) }, true),
            ("UI/HomeScene/CoinInfo", new[] { typeof(ButtonBase), typeof(CoinInfo) }, true),

            ("UI/CanvasIntro", new[] { typeof(CanvasIntro) }, false),
            ("Ingame/Player", new[] { typeof(PlayerController) }, true),
            ("Ingame/BackgroundManager", new[] { typeof(BackgroundManager) }, true),
            ("Ingame/DropItemSystem", new[] { typeof(DropItemSystem) }, true),
            ("Ingame/EffectManager", new[] { typeof(EffectManager) }, true),
            ("Ingame/TextDamageController", new[] { typeof(TextDamageController) }, true),
            ("Ingame/GameStats", new[] { typeof(GameStats) }, true),
            ("Ingame/SpecCharacterManager", new[] { typeof(SpecCharacterManager) }, true),
            ("Ingame/ButtonController", new[] { typeof(ButtonController) }, true),
            ("MenuEndGame", new[] { typeof(MenuEndGame) }, true),
            ("Popup", new[] { typeof(Popup), typeof(Canvas) }, true),
            ("NotificationText", new[] { typeof(NotificationText) }, true),
            ("LoadingIcon", new[] { typeof(LoadingIcon) }, true),
            ("CanvasLoading", new[] { typeof(CanvasLoading) }, true),
            ("Tutorial", new[] { typeof(TutorialControlUI) }, true),
            ("GameLoader", new[] { typeof(GameLoader) }, true),
        };

        /// <summary>Prefab fields (Type.field): a template out of the scene carrying these components.</summary>
        private static readonly Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>
        {
            ["AchievementPanel.itemPrefab"] = new[] { typeof(Sydelio.SwordMan.UI.AchievementItem) },
            ["AdsBox._eggPrefab"] = new[] { typeof(AdsEgg), typeof(Rigidbody2D), typeof(BoxCollider2D) },
            ["Barrel.BrokeEffect"] = new[] { typeof(BrokeEffect) },
            ["BigGold.smallGoldPrefab"] = new[] { typeof(BoxCollider2D) },
            ["Boss2Ball._brokenEF"] = new[] { typeof(BrokeEffect) },
            ["DailyRewardPanel.rewardPrefab"] = new[] { typeof(DailyRewardItem) },
            ["DebugLogPanel._txtNotice"] = new[] { typeof(TMPro.TextMeshProUGUI) },
            ["EquipCharacterPanel.itemPrefab"] = new[] { typeof(EquipCharacterItem) },
            ["EquipPetPanel.itemPrefab"] = new[] { typeof(EquipPetItem) },
            ["EquipWeaponPanel.itemPrefab"] = new[] { typeof(EquipWeaponItem) },
            ["InventorySkinsContent.btnSkinItem"] = new[] { typeof(ButtonBase), typeof(CharacterSkinsItem), typeof(PetSkinsItem) },
            ["InventoryStatsContent`1.btnSupportPassive"] = new[] { typeof(ButtonBase), typeof(WeaponPassiveItem) },
            ["MaterialLeftExtractPanel.extractSlotPrefab"] = new[] { typeof(ButtonBase) },
            ["ScrollListInventory`1.btnInventory"] = new[] { typeof(ButtonBase), typeof(InventoryWeaponItem) },
            ["GameManager.enemyPrefab"] = new[] { typeof(Enemy), typeof(BoxCollider2D) },
            ["GameManager.bossPrefab"] = new[] { typeof(Boss), typeof(BoxCollider2D) },
            ["GameManager.gatePrefab"] = new[] { typeof(LevelGate), typeof(SpriteRenderer), typeof(BoxCollider2D) },
            ["GameManager.finishGatePrefab"] = new[] { typeof(LevelGate), typeof(FinishGateAnimation), typeof(SpriteRenderer), typeof(BoxCollider2D) },
            ["PlayerController.petPrefab"] = new[] { typeof(PetBase), typeof(SmoothFollow) },
            ["DropItemSystem.coinPrefab"] = new[] { typeof(SpriteRenderer) },
            ["DropItemSystem.materialPrefab"] = new[] { typeof(SpriteRenderer) },
            ["DropItemSystem.hpPrefab"] = new[] { typeof(SpriteRenderer) },
            ["DropItemSystem.candyPrefab"] = new[] { typeof(SpriteRenderer) },
            ["DropItemSystem.miniModeItemPrefab"] = new[] { typeof(SpriteRenderer) },
            ["EffectManager.hitEffect"] = new[] { typeof(ParticleSystem) },
            ["EffectManager.hitBloodEffect"] = new[] { typeof(ParticleSystem) },
            ["EffectManager.appearEffect"] = new[] { typeof(ParticleSystem) },
            ["GamePausePanel.missionItemPrefab"] = new[] { typeof(MissionItem) },
            ["GameWinPanel.missionItemPrefab"] = new[] { typeof(MissionItem) },
            ["GameWinPanel.rewardItemPrefab"] = new[] { typeof(MaterialRewardItem) },
            ["GiftCodeRewardPopup.characterCell"] = new[] { typeof(EquipCharacterItem) },
            ["GiftCodeRewardPopup.materialCell"] = new[] { typeof(MaterialBagItem) },
            ["GiftCodeRewardPopup.swordCell"] = new[] { typeof(EquipWeaponItem) },
            ["MailContentPanel.mailBoxItem"] = new[] { typeof(ButtonBase), typeof(MailBoxItem) },
            ["MaterialShowUpPanel.materialItemPrefab"] = new[] { typeof(MaterialBagItem) },
            ["OpenChestPopup.rewardItemPrefab"] = new[] { typeof(MaterialRewardItem) },
            ["PanelGiftCode.rewardPrefab"] = new[] { typeof(GiftCodeRewardPopup) },
            ["StoryMapSelection.normalItemPrefab"] = new[] { typeof(StoryMapNormalItem) },
            ["StoryMapSelection.bossItemPrefab"] = new[] { typeof(StoryMapBossItem), typeof(Image) },
            ["StoryMapSelection.specialItemPrefab"] = new[] { typeof(StoryMapSpecialItem) },
            ["PetBase.bullet2"] = new[] { typeof(Bullet2Pet) },
            ["PrefabCache.BleedingDebuff"] = new[] { typeof(BleedingDebuff), typeof(ParticleSystem) },
            ["PrefabCache.BurnDebuff"] = new[] { typeof(BurnDebuff) },
            ["PrefabCache.IceDebuff"] = new[] { typeof(FreezeDebuff), typeof(ParticleSystem) },
            ["PrefabCache.DebugLogPanel"] = new[] { typeof(DebugLogPanel) },
            ["PrefabCache.EnemyDamageTextEffect"] = new[] { typeof(TextDamage) },
            ["PrefabCache.EnemyDamageCritTextEffect"] = new[] { typeof(TextDamage) },
            ["PrefabCache.EnemyDamagePassiveTextEffect"] = new[] { typeof(TextDamage) },
            ["PrefabCache.OpenChestPopup"] = new[] { typeof(OpenChestPopup) },
            ["PrefabCache.RatePopup"] = new[] { typeof(RatePopup) },
            ["ShopPanel.characterItemPrefab"] = new[] { typeof(CharacterItem) },
            ["ShopPanel.chestItemPrefab"] = new[] { typeof(ChestItem) },
            ["ShopPanel.gemCoinItemPrefab"] = new[] { typeof(GemCoinItem) },
            ["ShopPanel.salePackItemPrefab"] = new[] { typeof(SalePackItem) },
            ["ShopPanel.noAdsItemPrefab"] = new[] { typeof(NoAdsCell) },
        };

        /// <summary>Scene objects (Type.field) that carry more than the field's own component.</summary>
        private static readonly Dictionary<string, Type[]> Parts = new Dictionary<string, Type[]>
        {
            ["Boss.CanvasAppear"] = new[] { typeof(CanvasBossAppear), typeof(Animator) },
            ["CanvasBossAppear._imgBoss"] = new[] { typeof(FitSizeTool) },
            ["CanvasBossAppear.imgBoss"] = new[] { typeof(FitSizeTool) },
            ["LevelGate.GetInsideButton"] = new[] { typeof(GateButton), typeof(CircleCollider2D), typeof(Button) },
            ["GameWinPanel.rewardListContent"] = new[] { typeof(GridLayoutGroup) },
            ["BrokeEffect._piece1"] = new[] { typeof(SpriteRenderer) },
            ["BrokeEffect._piece2"] = new[] { typeof(SpriteRenderer) },
            ["BrokeEffect._piece3"] = new[] { typeof(SpriteRenderer) },
            ["BrokeEffect._piece4"] = new[] { typeof(SpriteRenderer) },
            ["EquipmentPanel.imgSword1"] = new[] { typeof(FitSizeTool) },
            ["EquipmentPanel.imgSword2"] = new[] { typeof(FitSizeTool) },
            ["EquipWeaponItem.imgSword"] = new[] { typeof(FitSizeTool) },
            ["Menu.EquipmentPanel"] = new[] { typeof(EquipmentMinimodePanel) },
            ["MonsterItemEquipment.monsterIcon"] = new[] { typeof(FitSizeTool) },
            ["MailBoxItem.icon"] = new[] { typeof(FitSizeTool) },
            ["ShopPanel.giftCodeGroup"] = new[] { typeof(PanelGiftCode) },
            ["PetCraftContent.successPanel"] = new[] { typeof(AudioSource) },
            ["WeaponCraftContent.successPanel"] = new[] { typeof(AudioSource) },
            ["ShopPanel.chestGroup"] = new[] { typeof(ScrollRect) },
            ["ShopPanel.gemCoinGroup"] = new[] { typeof(ScrollRect) },
            ["StoryMapSelection.currentCharacter"] = new[] { typeof(Canvas) },
            ["HomeScene.btnMailBox"] = new[] { typeof(Canvas), typeof(GraphicRaycaster), typeof(ButtonTutorial) },
            ["HomeScene.btnMaterialBag"] = new[] { typeof(Canvas), typeof(GraphicRaycaster), typeof(ButtonTutorial) },
            ["HomeScene.btnSwordBag"] = new[] { typeof(Canvas), typeof(GraphicRaycaster), typeof(ButtonTutorial) },
            ["MailContentPanel.btnClaimGift"] = new[] { typeof(Canvas), typeof(GraphicRaycaster), typeof(ButtonTutorial) },
            ["MonoFrame.closeButton"] = new[] { typeof(Canvas), typeof(GraphicRaycaster), typeof(ButtonTutorial) },
            ["DetailMaterialPanel.btnExtract"] = new[] { typeof(Canvas), typeof(GraphicRaycaster), typeof(ButtonTutorial) },
            ["MaterialLeftExtractPanel.btnWeaponSpells"] = new[] { typeof(Canvas), typeof(GraphicRaycaster), typeof(ButtonTutorial) },
            ["MaterialLeftExtractPanel.btnExtract"] = new[] { typeof(Canvas), typeof(GraphicRaycaster), typeof(ButtonTutorial) },
            ["MaterialLeftExtractPanel.btnCloseRefund"] = new[] { typeof(Canvas), typeof(GraphicRaycaster), typeof(ButtonTutorial) },
            ["WeaponCraftContent.btnCraft"] = new[] { typeof(Canvas), typeof(GraphicRaycaster), typeof(ButtonTutorial) },
            ["StoryMapItem.mainButton"] = new[] { typeof(Canvas), typeof(GraphicRaycaster), typeof(ButtonTutorial) },
            ["EquipmentPanel.btnStartBattle"] = new[] { typeof(Canvas), typeof(GraphicRaycaster), typeof(ButtonTutorial) },
            ["RiverController.BG1Ren"] = new[] { typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(ScrollingObject), typeof(RepeatingBackground) },
            ["RiverController.BG2Ren"] = new[] { typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(ScrollingObject), typeof(RepeatingBackground) },
        };

        /// <summary>Scene objects (Type.field) that sit inside a parent object of their own, with its components.</summary>
        private static readonly Dictionary<string, (string name, Type[] components)> Nested = new Dictionary<string, (string, Type[])>
        {
            // Child resolves these. It first makes or finds the named outer object directly under
            // the owner and adds the listed components to it, then places the field's object
            // inside. Fields naming the same outer object share it, because Child finds it again
            // by name. For example, ShopPanel.chestContainer lands in chestGroup, which is also
            // the object ShopPanel.chestGroup gets, together with its ScrollRect from Parts.
            ["EquipmentPanel.leftEquipmentPanel"] = ("leftPanel", new Type[0]),
            ["CanvasBossAppear._txtBossName"] = ("bossContent", new Type[0]),
            ["CanvasBossAppear._imgBoss"] = ("bossContent", new Type[0]),
            ["CanvasBossAppear._imgBG"] = ("bossContent", new Type[0]),
            ["CanvasBossAppear.characterContainer"] = ("dialogContent", new Type[0]),
            ["CanvasBossAppear.imgBoss"] = ("dialogContent", new Type[0]),
            ["CanvasBossAppear.txtDialogContent"] = ("dialogContent", new Type[0]),
            ["EquipmentMinimodePanel.miniModeScrollRect"] = ("miniModeDescription", new Type[0]),
            ["EquipmentMinimodePanel.txtName"] = ("miniModeDescription", new Type[0]),
            ["EquipmentMinimodePanel.txtLevel"] = ("miniModeDescription", new Type[0]),
            ["EquipmentMinimodePanel.txtMiniModeContent"] = ("miniModeDescription", new Type[0]),
            ["GemCoinItem.txtTag"] = ("tag", new[] { typeof(Image) }),
            ["ShopPanel.chestContainer"] = ("chestGroup", new Type[0]),
            ["ShopPanel.gemCoinContainer"] = ("gemCoinGroup", new Type[0]),
            ["ShopPanel.characterContainer"] = ("characterGroup", new Type[0]),
            ["MaterialLeftExtractPanel.txtRefund"] = ("refundPanel", new Type[0]),
            ["MaterialLeftExtractPanel.btnCloseRefund"] = ("refundPanel", new Type[0]),
        };

        /// <summary>Scene objects (Type.field) whose first child is a marker the code shows and hides (a tab's highlight).</summary>
        private static readonly Dictionary<string, string> Marked = new Dictionary<string, string>
        {
            ["MaterialShowUpPanel.btnMaterialTab_All"] = "Selected",
            ["MaterialShowUpPanel.btnMaterialTab_B"] = "Selected",
            ["MaterialShowUpPanel.btnMaterialTab_A"] = "Selected",
            ["MaterialShowUpPanel.btnMaterialTab_S"] = "Selected",
            ["TutorialControlUI.arrowDirect"] = "Arrow",
        };

        /// <summary>Fields (Type.field) of a component type that have their own object, though the scene holds one of that type elsewhere.</summary>
        private static readonly HashSet<string> OwnChild = new HashSet<string>
        {
            "DetailWeaponPanel.upgradeMaterials", "WeaponCraftContent.materialPackContent", "PetCraftContent.materialPackContent",
            "PetStatsContent.materialPackContent", "WeaponBagPanel.InventoryLeftPanelInfo", "PetBagPanel.InventoryLeftPanelInfo",
            "GamePausePanel.settingIngamePanel",
        };

        /// <summary>Array fields (Type.field) that the scene fills: one child per name, and a text label inside each where one is named.</summary>
        private static readonly Dictionary<string, (string[] names, string label)> ArrayChildren = new Dictionary<string, (string[], string)>
        {
            // Each name becomes a direct child of the owner, in array order, and is never nested.
            // With a label, each child also gets a child of that name holding a TextMeshProUGUI.
            // For example, PetStatsContent.incrementDetail yields five children, HP through Dmg,
            // each with a Value text inside.
            ["WeaponExtendContent.btnTabs"] = (new[] { "TabStats", "TabSkins", "TabPath" }, null),
            ["PetExtendContent.btnTabs"] = (new[] { "TabStats", "TabSkins" }, null),
            ["CharacterExtendContent.btnTabs"] = (new[] { "TabStats", "TabSkins", "TabStory" }, null),
            ["PetStatsContent.petSkinsImg"] = (new[] { "skin1", "skin2", "skin3" }, null),
            ["PetStatsContent.petSkinsNames"] = (new[] { "skinName1", "skinName2", "skinName3" }, null),
            ["CanvasIntro.images"] = (new[] { "Intro1", "Intro2", "Intro3" }, null),
            ["StoryMapNormalItem.stars"] = (new[] { "Star1", "Star2", "Star3" }, null),
            ["StoryMapBossItem.stars"] = (new[] { "Star1", "Star2", "Star3" }, null),
            ["LeftEquipmentPanel.monsters"] = (new[] { "Monster1", "Monster2", "Monster3" }, null),
            ["PetStatsContent.incrementDetail"] = (new[] { "HP", "CritPercent", "CritDmg", "ExtraDmg", "Dmg" }, "Value"),
            ["Parallaxing.backgrounds"] = (new[] { "Far", "Near" }, null),
        };

        /// <summary>Scene objects (Type.field) that the scene holds hidden until the code shows them.</summary>
        private static readonly HashSet<string> Hidden = new HashSet<string>
        {
            "ButtonBase.notification", "ButtonBase.txtNotification",
            "EquipmentMinimodePanel.miniModeDescription",
            "TutorialControlUI.blackMask", "TutorialControlUI.arrowDirect", "StoryMapNormalItem.stars",
        };

        /// <summary>Fields (Type.field) that point at an object the scene holds elsewhere, by its path from a root.</summary>
        private static readonly Dictionary<string, string> Links = new Dictionary<string, string>
        {
            ["TutorialControlUI.mailBoxIcon"] = "UI/HomeScene/btnMailBox",
            ["TutorialControlUI.claimGiftIcon"] = "UI/Menu/MailBoxPanel/mailContent/btnClaimGift",
            ["TutorialControlUI.closeMailBox"] = "UI/Menu/MailBoxPanel/closeButton",
            ["TutorialControlUI.bagIcon"] = "UI/HomeScene/btnMaterialBag",
            ["TutorialControlUI.extractDetail"] = "UI/Menu/MaterialBagPanel/showUpPanel/detailMaterialPanel/btnExtract",
            ["TutorialControlUI.btnWeaponSpells"] = "UI/Menu/MaterialBagPanel/showUpPanel/extractPanel/btnWeaponSpells",
            ["TutorialControlUI.extractField"] = "UI/Menu/MaterialBagPanel/showUpPanel/extractPanel/btnExtract",
            ["TutorialControlUI.closeRefund"] = "UI/Menu/MaterialBagPanel/showUpPanel/extractPanel/refundPanel/btnCloseRefund",
            ["TutorialControlUI.closeMaterialBag"] = "UI/Menu/MaterialBagPanel/closeButton",
            ["TutorialControlUI.weaponBagIcon"] = "UI/HomeScene/btnSwordBag",
            ["TutorialControlUI.craftWeapon"] = "UI/Menu/WeaponBagPanel/WeaponExtendContent/BeganContent/btnCraft",
            ["TutorialControlUI.closeWeaponBag"] = "UI/Menu/WeaponBagPanel/closeButton",
            ["TutorialControlUI.btnplay"] = "UI/Menu/EquipmentPanel/btnStartBattle",
            ["TutorialControlUI.characterPosition"] = "UI/Menu/MapSelection/currentCharacter",
            ["TutorialControlUI.btnLevel11"] = "UI/Menu/MapSelection/levelContainer/Level1-1/mainButton",
        };

        /// <summary>The art models named after each hero's and pet's skins (PrefabCache looks them up by name).</summary>
        private static GameObject[] Models(string field)
        {
            // Reached only from Make when the owner is a PrefabCache. A field name not listed here
            // returns null, so Make goes on with its usual rules.
            switch (field)
            {
                case "characterUIs":
                    // There is one template per hero and skin pair: a hero with three skins adds
                    // three entries, named character_<hero ID>_<skin Id>. Template returns object;
                    // with a GameObject field type it is the GameObject itself, hence the Cast.
                    return Resources.Load<GCharacterData>("Data/CharacterData").ListData.Datas
                        .SelectMany(h => h.ListSkin.Select(k => Template($"character_{h.ID}_{k.Id}", new[] { typeof(Spine.Unity.SkeletonGraphic) }, typeof(GameObject)))).Cast<GameObject>().ToArray();
                case "petUIs":
                    // Pet skins read k.ID rather than k.Id, giving names such as pet_<pet
                    // ID>_<skin ID>.
                    return Resources.Load<GPetData>("Data/PetData").ListData.Datas
                        .SelectMany(p => p.ListSkin.Select(k => Template($"pet_{p.ID}_{k.ID}", new[] { typeof(Spine.Unity.SkeletonGraphic) }, typeof(GameObject)))).Cast<GameObject>().ToArray();
                // These carry the same names as petUIs but use SkeletonAnimation instead of
                // SkeletonGraphic, so the in-game and UI models are separate objects.
                case "petIngames":
                    // The in-game model holds the point its shots leave from (first child of its first child).
                    return Resources.Load<GPetData>("Data/PetData").ListData.Datas
                        .SelectMany(p => p.ListSkin.Select(k => WithShotPoint((GameObject)Template($"pet_{p.ID}_{k.ID}", new[] { typeof(Spine.Unity.SkeletonAnimation) }, typeof(GameObject))))).ToArray();
                case "Backgrounds":
                    // Template already runs Fill, which creates the Parallaxing backgrounds array
                    // as Far and Near children through ArrayChildren. WithLayers relies on them
                    // existing. Only names starting with Z get the breakables, so MINI1BG has
                    // none.
                    return new[] { "Z1BG", "Z2BG", "Z3BG", "Z4BG", "MINI1BG" }
                        .Select(n => WithLayers((GameObject)Template(n, new[] { typeof(Parallaxing) }, typeof(GameObject))))
                        .Select(art => art.name.StartsWith("Z") ? WithBreakables(art) : art).ToArray();
                default:
                    // Make tests the result with "is GameObject[]", so null falls through to the
                    // other rules.
                    return null;
            }
        }

        /// <summary>Data assets DataManager loads itself by path when its field is empty: the scene leaves those fields empty.</summary>
        private static readonly Type[] LoadedByCode =
        {
            typeof(SMMapSelectionData), typeof(SMMapMissionData), typeof(GWeaponData), typeof(Sydelio.SwordMan.UI.AchievementData), typeof(GCharacterData), typeof(GPetData)
        };

        /// <summary>
        /// A field whose type is assignable to one of these is never pointed at an existing scene
        /// instance. For example, an Image field gets its own child even when exactly one Image
        /// exists elsewhere.
        /// </summary>
        private static readonly Type[] Widgets = { typeof(Graphic), typeof(Selectable), typeof(Transform), typeof(Canvas), typeof(Renderer), typeof(Collider2D), typeof(Rigidbody2D) };

        /// <summary>
        /// The steps run in a fixed order: create the layout, tag, Fill, Link, then wake the roots.
        /// Roots stay inactive throughout, so every field is filled before any component is
        /// enabled.
        /// </summary>
        public static void Build()
        {
            Engine.Clear();
            // Keyed by full Layout path. A parent must come earlier in Layout than its children,
            // or the made[...] lookup below throws KeyNotFoundException.
            Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
            List<GameObject> roots = new List<GameObject>();
            foreach (var (path, components, active) in Layout)
            {
                // For "UI/HomeScene/CoinInfo", slash is 12, giving the name "CoinInfo" and the
                // parent "UI/HomeScene". A root such as "Global" has slash -1 and keeps the whole
                // path as its name.
                int slash = path.LastIndexOf('/');
                GameObject g = new GameObject(path.Substring(slash + 1));
                // Everything starts inactive. Roots are switched on only at the end; a child's own
                // active flag takes effect once its root wakes, so CanvasIntro stays hidden even
                // then.
                g.SetActive(false);
                if (slash < 0)
                {
                    roots.Add(g);
                }
                else
                {
                    // Passing false keeps the child at the default local position, rotation and
                    // scale under its parent.
                    g.transform.SetParent(made[path.Substring(0, slash)].transform, false);
                    if (active)
                    {
                        g.SetActive(true);
                    }
                }
                made[path] = g;
                foreach (Type t in components)
                {
                    g.AddComponent(t);
                }
            }
            // Camera.main finds the camera by the MainCamera tag.
            made["Main Camera"].tag = "MainCamera";
            made["UI"].tag = "UI";
            made["Ingame"].tag = "Ingame";
            // Fill runs before Link, so Link paths such as UI/HomeScene/btnMailBox already exist
            // as objects Fill made for HomeScene's fields. Make leaves Links fields null so that
            // Link can set them.
            Fill(roots);
            List<GameObject> waiting = Link(roots);
            foreach (GameObject root in roots.Except(waiting))
            {
                // Root names are unique in Layout, so First finds that root's own entry.
                root.SetActive(Layout.First(l => l.path == root.name).active);
            }
            if (waiting.Count > 0)
            {
                // Roots waiting on a link stay inactive until this callback runs. It links every
                // root again, then wakes the waiting ones whether or not their targets now exist.
                Engine.Post(() =>
                {
                    Link(roots);
                    waiting.ForEach(r => r.SetActive(true));
                });
            }
        }

        /// <summary>
        /// Points the Links fields at their objects. The roots holding a field whose object does not exist
        /// yet (the game makes it in its first frame) are returned: they wake once it does.
        /// </summary>
        private static List<GameObject> Link(List<GameObject> roots)
        {
            // Holds the root of each component that has a link whose target could not be found.
            List<GameObject> waiting = new List<GameObject>();
            foreach (Component c in roots.SelectMany(r => r.GetComponentsInChildren<Component>(true)).ToList())
            {
                // Without DeclaredOnly this returns the type's own fields plus inherited public
                // ones, but not private fields declared in base classes.
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!Links.TryGetValue(c.GetType().Name + "." + f.Name, out string path))
                    {
                        continue;
                    }
                    // The path splits at its first slash into a root name and a path under it.
                    // "UI/HomeScene/btnMailBox" looks up root "UI", then
                    // Find("HomeScene/btnMailBox"), which also reaches inactive objects.
                    int slash = path.IndexOf('/');
                    Transform target = roots.FirstOrDefault(r => r.name == path.Substring(0, slash))?.transform.Find(path.Substring(slash + 1));
                    if (target == null)
                    {
                        waiting.Add(c.transform.root.gameObject);
                        continue;
                    }
                    // A GameObject field gets the object. A component field reuses a component of
                    // that type already on the target, such as the ButtonTutorial that Parts put
                    // on btnMailBox, or adds one.
                    f.SetValue(c, f.FieldType == typeof(GameObject) ? target.gameObject : (object)(target.GetComponent(f.FieldType) ?? target.gameObject.AddComponent(f.FieldType)));
                }
            }
            // Several unresolved fields under one root give a single entry.
            return waiting.Distinct().ToList();
        }

        /// <summary>Fills every null serialized field of every component under the roots, as the scene file would.</summary>
        private static void Fill(List<GameObject> roots)
        {
            // Each component is filled once. Filling creates children with new components, so the
            // loop repeats until a full pass finds nothing new. For example, pass one fills
            // HomeScene and creates btnMailBox with a ButtonTutorial; pass two fills that
            // ButtonTutorial.
            HashSet<Component> done = new HashSet<Component>();
            bool more = true;
            while (more)
            {
                more = false;
                foreach (Component c in roots.SelectMany(r => r.GetComponentsInChildren<Component>(true)).ToList())
                {
                    if (done.Add(c))
                    {
                        more = true;
                        FillFields(c, roots);
                    }
                }
            }
        }

        private static void FillFields(object target, List<GameObject> roots)
        {
            Component owner = target as Component;
            // Walks from the runtime type up through base types while they have no namespace or
            // sit in the game's namespace prefix, stopping at the first engine type such as
            // MonoBehaviour. DeclaredOnly makes each level list only its own fields, private ones
            // included.
            for (Type t = target.GetType(); t != null && (t.Namespace == null || t.Namespace.StartsWith("Sydelio")); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields the engine would serialize are touched: public or
                    // [SerializeField], not readonly, not [NonSerialized]. Static fields are
                    // excluded by BindingFlags.Instance.
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField))))
                    {
                        continue;
                    }
                    object value = f.GetValue(target);
                    // A UnityEngine.Object counts as set only when its engine bool check is true.
                    // Any other non-null value is kept as is, and boxed value types are never
                    // null, so value-type fields are always skipped. Fields set earlier, such as
                    // RewardSetting in WithBreakables, survive a later Fill.
                    if (value is UnityEngine.Object o ? o : value != null)
                    {
                        continue;
                    }
                    // A null result leaves the field unset.
                    object filled = Make(f, owner, roots);
                    if (filled != null)
                    {
                        f.SetValue(target, filled);
                    }
                }
            }
        }

        private static object Make(FieldInfo f, Component owner, List<GameObject> roots)
        {
            Type type = f.FieldType;
            // Uses the declaring type, so an inherited field matches its base class entry.
            string key = f.DeclaringType.Name + "." + f.Name;
            if (Links.ContainsKey(key))
            {
                return null;
            }
            // A prefab field gets a fresh template that is kept out of the owner's hierarchy.
            if (Prefabs.TryGetValue(key, out Type[] parts))
            {
                return Template(f.Name, parts, type);
            }
            // PrefabCache fields listed in Prefabs were already handled above. Only the names
            // Models knows get model arrays here.
            if (owner is PrefabCache && Models(f.Name) is GameObject[] models)
            {
                return models;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                // Loads from Data/ plus the type name, so a GPetData field loads "Data/GPetData".
                // DataManager's fields of LoadedByCode types stay null.
                return owner is DataManager && LoadedByCode.Contains(type) ? null : Resources.Load("Data/" + type.Name, type);
            }
            if (type == typeof(LayerMask))
            {
                return null;
            }
            if (typeof(Camera).IsAssignableFrom(type))
            {
                // Main Camera is first in Layout, so roots[0] holds it. When Fill runs on a
                // template, roots[0] is the template and this yields null unless the template has
                // a Camera.
                return roots[0].GetComponent<Camera>();
            }
            if (type == typeof(GameObject))
            {
                if (owner == null)
                {
                    return null;
                }
                // The field's object is a child named after the field, under the owner or its
                // Nested parent, with any Parts and marker added.
                GameObject g = WithParts(Child(owner, f.Name, key).gameObject, key);
                g.SetActive(!Hidden.Contains(key));
                return g;
            }
            if (typeof(Component).IsAssignableFrom(type) && owner != null)
            {
                // A field typed as a manager-like component points at the scene's instance only
                // when exactly one exists among the roots searched at that moment. Zero or several
                // matches give the field its own child. OwnChild entries always get their own
                // child.
                if (!OwnChild.Contains(key) && !Widgets.Any(w => w.IsAssignableFrom(type)) && !type.IsAbstract)
                {
                    Component[] existing = roots.SelectMany(r => r.GetComponentsInChildren<Component>(true)).Where(type.IsInstanceOfType).ToArray();
                    if (existing.Length == 1)
                    {
                        return existing[0];
                    }
                }
                // A TMP_Text field gets a TextMeshProUGUI, the UI text component, on its child.
                if (type == typeof(TMPro.TMP_Text))
                {
                    type = typeof(TMPro.TextMeshProUGUI);
                }
                // AddComponent cannot create these types, so the field stays null.
                if (type.IsAbstract || type == typeof(Component) || type == typeof(MonoBehaviour))
                {
                    return null;
                }
                GameObject child = WithParts(Child(owner, f.Name, key).gameObject, key);
                // Any MonoFrame subclass, and any field listed in Hidden, starts inactive.
                if (typeof(Sydelio.Common.MonoFrame).IsAssignableFrom(type) || Hidden.Contains(key))
                {
                    child.SetActive(false);
                }
                // For any other component type, the child's existing component of that type is
                // reused or one is added.
                return type == typeof(Transform) || type == typeof(RectTransform) ? child.transform : child.GetComponent(type) ?? child.AddComponent(type);
            }
            if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                // Other engine objects are built through the type's parameterless constructor,
                // private ones allowed, and named after the field.
                UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance(type, true);
                art.name = f.Name;
                return art;
            }
            // This lookup uses the owner's runtime type name, while Hidden below is checked with
            // the declaring-type key.
            if (type.IsArray && owner != null && ArrayChildren.TryGetValue(owner.GetType().Name + "." + f.Name, out var array))
            {
                Type element = type.GetElementType();
                Array items = Array.CreateInstance(element, array.names.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    GameObject c = Child(owner, array.names[i], "").gameObject;
                    // A child already inactive stays inactive. StoryMapNormalItem.stars makes its
                    // three stars start hidden.
                    c.SetActive(c.activeSelf && !Hidden.Contains(key));
                    if (array.label != null)
                    {
                        WithComponents(Child(c.transform, array.label, "").gameObject, new[] { typeof(TMPro.TextMeshProUGUI) });
                    }
                    // Each slot gets the child, its transform, or its component of the element
                    // type, which is added when missing.
                    items.SetValue(element == typeof(GameObject) ? c : typeof(Transform).IsAssignableFrom(element) ? c.transform : (object)(c.GetComponent(element) ?? c.AddComponent(element)), i);
                }
                return items;
            }
            if (type.IsArray)
            {
                // Other arrays get an empty array of the element type, not null.
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
            {
                // Generic lists such as List<T> get a new empty instance.
                return Activator.CreateInstance(type);
            }
            return null;
        }

        /// <summary>
        /// A background's layers: a far one that follows the camera by half its move and a near one that goes
        /// against it by half; below the ground a river strip that follows the camera, whose two water tiles
        /// flow left and repeat, and whose waves scroll by the flow.
        /// </summary>
        private static GameObject WithLayers(GameObject art)
        {
            Parallaxing parallax = art.GetComponent<Parallaxing>();
            // Smoothing is the reciprocal of Session.Frame: a Frame of 50 gives 0.02.
            parallax.smoothing = 1f / Session.Frame;
            for (int i = 0; i < parallax.backgrounds.Length; i++)
            {
                // Far sits at z 0.5 and Near at z -0.5. Each layer also gets a ParallaxOption.
                parallax.backgrounds[i].localPosition = new Vector3(0f, 0f, 0.5f - i);
                parallax.backgrounds[i].gameObject.AddComponent<ParallaxOption>();
            }
            // The River child did not exist during Template's Fill. The Fill below fills
            // RiverController, giving BG1Ren and BG2Ren children that carry the Parts components
            // plus a SpriteRenderer, and revisits already filled components without change.
            RiverController river = WithComponents(Child(art.transform, "River", "").gameObject, new[] { typeof(RiverController) }).GetComponent<RiverController>();
            river.transform.localPosition = new Vector3(0f, -3f, 0f);
            Fill(new List<GameObject> { art });
            foreach (SpriteRenderer water in new[] { river.BG1Ren, river.BG2Ren })
            {
                water.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                water.GetComponent<BoxCollider2D>().size = new Vector2(24f, 1f);
                water.GetComponent<ScrollingObject>().scrollSpeed = -2f;
            }
            // Each tile is 24 wide, so placing BG2 at x 24 puts the two tiles end to end.
            river.BG2Ren.transform.localPosition = new Vector3(24f, 0f, 0f);
            ScrollBackground waves = WithComponents(Child(river.transform, "Waves", "").gameObject, new[] { typeof(SpriteRenderer), typeof(ScrollBackground) }).GetComponent<ScrollBackground>();
            (waves.target, waves.speed) = (river.BG1Ren.GetComponent<Rigidbody2D>(), 0.5f);
            return art;
        }

        /// <summary>A zone's background art holds a barrel, a gold pile and an ad box before the first enemies, with the values the art sets on them.</summary>
        private static GameObject WithBreakables(GameObject art)
        {
            // Every reward built here drops its coins and one material, each at 100 percent.
            RewardSetting Loot(int coins)
            {
                RewardSetting loot = new RewardSetting();
                loot.Items.Add(new RewardSetting.Item { Type = DropItemType.COIN, Value = coins, Percent = 100 });
                loot.Items.Add(new RewardSetting.Item { Type = DropItemType.MATERIAL, Value = 1, Percent = 100 });
                return loot;
            }
            // The barrel gets 5 coins and the ad box 10. Both are set before the Fill below, so
            // Fill keeps them. That Fill then gives AdsBox and Barrel their prefab templates.
            Place(art, "Barrel", 5f, typeof(Barrel)).GetComponent<Barrel>().RewardSetting = Loot(5);
            BigGold gold = Place(art, "GoldPile", 6.5f, typeof(BigGold)).GetComponent<BigGold>();
            (gold.dropRate, gold.totalHit) = (100f, 2);
            AdsBox box = Place(art, "AdsBox", 7.5f, typeof(Spine.Unity.SkeletonAnimation), typeof(AdsBox)).GetComponent<AdsBox>();
            box.RewardSetting = Loot(10);
            Fill(new List<GameObject> { art });
            return art;
        }

        /// <summary>
        /// Places a child at the given x, half a unit up, and always adds a trigger BoxCollider2D
        /// with AddComponent, not WithComponents.
        /// </summary>
        private static GameObject Place(GameObject art, string name, float x, params Type[] parts)
        {
            GameObject g = WithComponents(Child(art.transform, name, "").gameObject, parts);
            g.transform.localPosition = new Vector3(x, 0.5f, 0f);
            g.AddComponent<BoxCollider2D>().isTrigger = true;
            return g;
        }

        private static GameObject WithShotPoint(GameObject model)
        {
            // Child finds existing objects by name, so calling this again adds no second body or
            // shotPoint.
            Child(Child(model.transform, "body", ""), "shotPoint", "");
            return model;
        }

        private static GameObject WithParts(GameObject g, string key)
        {
            // The marker is added only to an object with no children, which makes it the first
            // child. A found object that already has children gets no marker.
            if (Marked.TryGetValue(key, out string marker) && g.transform.childCount == 0)
            {
                Child(g.transform, marker, "");
            }
            return Parts.TryGetValue(key, out Type[] parts) ? WithComponents(g, parts) : g;
        }

        /// <summary>
        /// Types already present are skipped, so a second call with the same types adds nothing.
        /// </summary>
        private static GameObject WithComponents(GameObject g, Type[] parts)
        {
            foreach (Type t in parts.Where(t => g.GetComponent(t) == null))
            {
                g.AddComponent(t);
            }
            return g;
        }

        /// <summary>
        /// An empty key never matches Nested, so helper callers that pass "" place the child
        /// directly under the owner. Lookup by name reuses an existing child rather than making a
        /// duplicate.
        /// </summary>
        private static Transform Child(Component owner, string name, string key)
        {
            Transform parent = owner.transform;
            if (Nested.TryGetValue(key, out var outer))
            {
                parent = Child(owner, outer.name, "").transform;
                WithComponents(parent.gameObject, outer.components);
            }
            Transform found = parent.Find(name);
            if (found != null)
            {
                return found;
            }
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent, false);
            return child.transform;
        }

        /// <summary>A prefab: an object out of the scene, never run, that Instantiate and Spawn copy.</summary>
        private static object Template(string name, Type[] parts, Type fieldType)
        {
            // Created on its own, with no parent, so it is outside every scene root.
            GameObject g = new GameObject(name);
            Engine.Unregister(g);
            foreach (Type t in parts)
            {
                g.AddComponent(t);
            }
            // Filled with itself as the only root, so component reuse and the Camera lookup see
            // only the template. A field typed as a component gets that component;
            // GameManager.enemyPrefab, for example, gets the template's Enemy.
            Fill(new List<GameObject> { g });
            return fieldType == typeof(GameObject) ? g : (object)g.GetComponent(fieldType);
        }
    }
}
