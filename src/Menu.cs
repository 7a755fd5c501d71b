/*
 * The home-screen HUD singleton that opens every menu panel. Show closes all popups before
 * delegating to the base HUD. Each OnHide refreshes the home notification buttons. Equip, bag and
 * shop panels open with dismissCurrent false. The material bag and shop only switch tab when they
 * are already open. Escape opens the quit popup only on the bare home screen.
 */
using System.Collections.Generic;
using DG.Tweening;
using Sydelio.Common;
using Sydelio.SwordMan;
using UnityEngine;
using UnityEngine.UI;

public class Menu : HUD
{
    /// <summary>
    /// Set by the first Menu to wake; panels and items reach their siblings through it, for example
    /// Menu.Instance.AchievementPanel.
    /// </summary>
    public static Menu Instance { get; private set; }

    [Header("PreBattle")] [SerializeField] private EquipmentPanel EquipmentPanel;
    [SerializeField] private EventPanel EventPanel;
    [SerializeField] EquipPetPanel EquipPetPanel;
    [SerializeField] private EquipWeaponPanel EquipWeaponPanel;
    [SerializeField] private EquipCharacterPanel EquipCharacterPanel;
    public MinimodePanel MinimodePanel; //panel nối tới các tab minimode
    [Header("Bottom Group")]
    [SerializeField] public WeaponBagPanel WeaponBagPanel;
    [SerializeField] public MaterialBagPanel MaterialBagPanel;
    [SerializeField] PetBagPanel PetBagPanel;
    [SerializeField] CharacterBagPanel CharacterBagPanel;
    [SerializeField] public ShopPanel ShopPanel;

    [Header("TopGroup")]
    [SerializeField] private MonsterPediaPanel MonsterPediaPanel;
    [SerializeField] public DailyRewardPanel DailyRewardPanel;
    [SerializeField] public AchievementPanel AchievementPanel;
    [SerializeField] public MailBoxPanel MailBoxPanel;
    [SerializeField] public SettingPanel SettingPanel;
    
    [Header("Map List")]
    public StoryMapSelection MapSelection;
    
    /// <summary>
    /// Taken from Global in Start.
    /// </summary>
    private PrefabCache prefabCache;

    #region Instance

    /// <summary>
    /// A second Menu does not replace an existing Instance. Global variables load here, before this
    /// object's Start uses Global's caches.
    /// </summary>
    protected override void OnAwake()
    {
        if (Instance == null) Instance = this;
        Global.Instance.LoadVariables();
    }

    private void Start()
    {
        prefabCache = Global.Instance.PrefabCache;
        ShopPanel.LoadData();
        // The character preview animation is spawned once here, when the menu starts.
        CharacterBagPanel.InventoryCharacterInfo.SpawnSkeletonAnimation();
    }

    #endregion

    #region Show

    protected override void OnUpdate()
    {
        // The quit popup opens only when no frame is showing, the game is in HomeUIs and the popup
        // is not already updated.
        if (Input.GetKeyUp(KeyCode.Escape) && CurrentFrame == null && Global.Instance.GameState == GameState.HomeUIs && !Popup.Instance.Updated)
        {
            Popup.Instance.ShowQuitGamePopup();
        }
    }

    public override void Show(MonoFrame frame, object data = null, bool animated = true, bool dismissCurrent = true, bool pauseCurrent = true)
    {
        // Popups are cleared first so none stays over the newly shown frame.
        Popup.Instance.HideAll();
        base.Show(frame, data, animated,dismissCurrent,pauseCurrent);
    }

    public override void OnHide(MonoFrame frame)
    {
        base.OnHide(frame);
        // Any frame closing refreshes the notification markers on the home buttons.
        HomeScene.Instance.UpdateButtonNoti();
    }

    public void ShowEquipmentPanel(object data)
    {
        Show(EquipmentPanel, data);
    }

    public void ShowEquipmentPanel()
    {
        Show(EquipmentPanel);
    }

    public void ShowEquipPetPanel()
    {
        Show(EquipPetPanel, dismissCurrent: false);
    }

    public void ShowEquipWeaponPanel(bool isSlot1)
    {
        // isSlot1 is passed to the weapon panel as its frame data.
        Show(EquipWeaponPanel, isSlot1, dismissCurrent: false);
    }

    public void ShowEquipCharacterPanel()
    {
        Show(EquipCharacterPanel, dismissCurrent: false);
    }

    //Tab1 "Minimode"
    public void ShowMinimodePanel()
    {
        Show(MinimodePanel);
    }


    //click btn select Minimode hệ công việc trên tab 1, đi tới tab 2 "EquipmentPanel"
    public void ShowEquipmentMiniMode(MiniModeType type)
    {
        // The game mode is switched before the equipment panel opens, and the chosen MiniModeType
        // goes to it as data.
        Global.Instance.SetGameMode(GameMode.MiniMode);
        ShowEquipmentPanel(type);
    }

    #region Bottom Group

    public void ShowSwordBagPanel()
    {
        Show(WeaponBagPanel);
    }

    public void ShowMaterialBagPanel(InventoryPageType tab = InventoryPageType.Sword)
    {
        // An already open bag is not shown again; popups are hidden and only the tab changes.
        if(Contains(MaterialBagPanel))
        {
            Popup.Instance.HideAll();
            MaterialBagPanel.ShowTab(tab);
        }
        else
        {
            Show(MaterialBagPanel, tab, dismissCurrent: false);
        }
    }

    public void ShowPetBagPanel()
    {
        Show(PetBagPanel);
    }

    public void ShowCharacterBagPanel()
    {
        Show(CharacterBagPanel);
    }
    /// <summary>
    /// global:: names the ShopPanel type rather than the field of the same name declared in this
    /// class.
    /// </summary>
    public void ShowShopPanel(ShopPanel.Tab tab = global::ShopPanel.Tab.Chest)
    {
        // This follows the same rule as the material bag: if open, switch to the tab; otherwise
        // open with the tab as data.
        if(Contains(ShopPanel))
        {
            Popup.Instance.HideAll();
            ShopPanel.ShowTab(tab);
        }
        else
        {
            Show(ShopPanel, tab, dismissCurrent: false);
        }
    }

    #endregion

    #region Top Group

    public void ShowMonsterPediaPanel()
    {
        Show(MonsterPediaPanel);
    }

    public void ShowDailyRewardPanel()
    {
        Show(DailyRewardPanel);
    }

    public void ShowAchievementPanel()
    {
        Show(AchievementPanel);
    }

    public void ShowMailBoxPanel()
    {
        Show(MailBoxPanel);
    }

    public void ShowSettingPanel()
    {
        Show(SettingPanel);
    }

    public void ShowEventPanel()
    {
        Show(EventPanel);
    }
    #endregion

    #endregion
}
