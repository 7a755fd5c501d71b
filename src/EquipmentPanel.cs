/*
 * The pre-battle equipment screen. It shows both equipped swords and the current character's
 * preview with HP and damage, and has buttons that open the weapon, character and pet pickers and
 * start the battle. Show chooses the layout from the type of its data. A normal story map item
 * fills the left panel with that level's missions, while a mini mode or special story item hides
 * the left panel and shifts the right panel. Sword images refresh on OnEquippedWeapon, and the
 * character refreshes on OnEquippedCharacter and Resume.
 */
using System;
using DG.Tweening;
using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentPanel : MonoFrame
{
    [Header("Content")]
    [SerializeField] RectTransform leftPanel;
    [SerializeField] RectTransform rightPanel;

    [Header("Single Button")]
    [SerializeField] ButtonBase btnEquiptSword1;
    [SerializeField] ButtonBase btnEquiptSword2;
    [SerializeField] ButtonBase btnSelectCharacter;
    [SerializeField] ButtonBase btnSelectPet;
    [SerializeField] ButtonBase btnStartBattle;

    [Header("Image")]
    [SerializeField] Image imgSword1;

    [Header("Image")]
    [SerializeField] Image imgSword2;

    [SerializeField] Transform characterParent;

    [Header("Base char infor")]
    [SerializeField] TextMeshProUGUI txtHP;
    [SerializeField] TextMeshProUGUI txtDmg;

    [SerializeField] LeftEquipmentPanel leftEquipmentPanel;

    StoryMapNormalItem mapItemSelected;

    /// <summary>
    /// The right panel's original left and right offsets (offsetMin.x, offsetMax.x), used to
    /// restore its layout after it has been shifted.
    /// </summary>
    float[] originMarginRightPanel;

    protected override void Start()
    {
        base.Start();

        EventDispatcher.AddListener(EventID.OnEquippedWeapon, OnEquipWeapon);
        EventDispatcher.AddListener(EventID.OnEquippedCharacter, OnEquipCharacter);
        RegisterButtonListener();
    }

    public override void Show(object data = null, bool animated = false)
    {
        // Captured only on the first Show, before any HideLeftPanel call can move the panel.
        if (originMarginRightPanel == null)
        {
            float leftMarging = rightPanel.offsetMin.x;
            float rightMarging = rightPanel.offsetMax.x;
            originMarginRightPanel = new[] { leftMarging, rightMarging };
        }

        // Only a normal story map item fills the left panel and sets mapItemSelected, so start
        // battle dispatches OnPreStartBattle only after it.
        mapItemSelected = data as StoryMapNormalItem;
        // current argument is StoryMapNormalItem
        if (data is StoryMapNormalItem)
        {
            HideLeftPanel(false);
            leftEquipmentPanel.SetUpDisplayPreBattle(mapItemSelected.data);
        }
        else if (data is MiniModeType)
        {
            HideLeftPanel(true);
            // Mini modes hand the setup to the EquipmentMinimodePanel component on the same
            // object.
            GetComponent<EquipmentMinimodePanel>().Show((MiniModeType) data);
        }
        else if (data is StoryMapSpecialItem)
        {
            HideLeftPanel(true);
        }
        else
        {
            // For any other data, including null, the offsets are restored and then the anchored
            // position is zeroed.
            HideLeftPanel(false);
            rightPanel.anchoredPosition = Vector2.zero;
        }

        // Images and stats are refreshed before base.Show runs.
        LoadCurrentSwordImage();
        UpdateCharacter();

        base.Show(data, animated);
    }

    public override void Resume(bool animated)
    {
        base.Resume(animated);
        // Refreshes the character on return, since a picker opened from here may have changed it.
        UpdateCharacter();
    }

    void HideLeftPanel(bool state)
    {
        leftPanel.gameObject.SetActive(!state);
        if (state)
        {
            // Shifts the right panel left. With a screen width of 1000 and a right-panel width of
            // 400, x = -200 - (500 - 400) / 2 = -250. The close button follows to the same x.
            rightPanel.anchoredPosition = new Vector2(-rightPanel.rect.width / 2 - (GetComponent<RectTransform>().rect.width / 2 - rightPanel.rect.width) / 2, 0);
            closeButton.rectTransform().anchoredPosition = new Vector2(rightPanel.anchoredPosition.x, 0);
        }
        else
        {
            // Restores the margins captured on the first Show, and puts the close button back at
            // zero.
            rightPanel.offsetMin = new Vector2(originMarginRightPanel[0], rightPanel.offsetMin.y);
            rightPanel.offsetMax = new Vector2(originMarginRightPanel[1], rightPanel.offsetMax.y);
            closeButton.rectTransform().anchoredPosition = Vector2.zero;
        }
    }

    void LoadCurrentSwordImage()
    {
        var currentSword = DataManager.instance.CurrentSword1;
        // Sword 6 with skin 4 is drawn unrotated. Other swords use 110° for slot 1 and 70° for
        // slot 2, matching the weapon card's default rotations.
        if(currentSword.n_Id == 6 && currentSword.CurrentSkinId == 4)
            imgSword1.transform.eulerAngles = new Vector3(0, 0, 0);
        else
            imgSword1.transform.eulerAngles = new Vector3(0, 0, 110);

        // The sprite uses the ID stored in PrefData. The skin falls back to 1 if no current sword
        // is returned.
        imgSword1.sprite = Global.Instance.SpriteCache.GetSwordSprite(PrefData.CurrentSword1, currentSword?.CurrentSkinId ?? 1);

        var currentSword2 = DataManager.instance.CurrentSword2;
        if (currentSword2.n_Id == 6 && currentSword2.CurrentSkinId == 4)
            imgSword2.transform.eulerAngles = new Vector3(0, 0, 0);
        else
            imgSword2.transform.eulerAngles = new Vector3(0, 0, 70);

        imgSword2.sprite = Global.Instance.SpriteCache.GetSwordSprite(PrefData.CurrentSword2, currentSword2?.CurrentSkinId ?? 1);

        imgSword1.GetComponent<FitSizeTool>().OnFitSize();
        imgSword2.GetComponent<FitSizeTool>().OnFitSize();
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener(EventID.OnEquippedWeapon, OnEquipWeapon);
        EventDispatcher.RemoveListener(EventID.OnEquippedCharacter, OnEquipCharacter);
    }

    void OnEquipWeapon(object weaponItem)
    {
        // Reloads DataManager's swords before redrawing. The payload is not used.
        DataManager.instance.LoadCurrentSwords();
        LoadCurrentSwordImage();
    }

    void OnEquipCharacter()
    {
        UpdateCharacter();
    }

    public void UpdateCharacter()
    {
        var currentCharacter = DataManager.instance.GetCharacter(PrefData.CurrentCharacter);
        Global.Instance.PrefabCache.UpdateCharacterUI(characterParent, PrefData.CurrentCharacter, currentCharacter.CurrentSkinId, null);
        var currentLevelInfor = currentCharacter.CurrentLevelInfor;
        // When there is no level info, the preview is still updated but the HP and damage texts
        // keep their earlier values.
        if (currentLevelInfor == null)
            return;
        // HP is the level's HP, plus 10 per PlayerMaxHPTimes, plus the ExtraHP of both equipped
        // swords. For example, 100 + 10×3 + 5 + 8 = 143. Damage is the character level's value
        // alone.
        txtHP.text = (currentLevelInfor.HP + 10 * PrefData.PlayerMaxHPTimes + DataManager.instance.GetWeapon(PrefData.CurrentSword1).GetCurrentLevelInfor().ExtraHP + DataManager.instance.GetWeapon(PrefData.CurrentSword2).GetCurrentLevelInfor().ExtraHP).ToString();
        txtDmg.text = currentLevelInfor.Dmg.ToString();
    }
 
    #region Button listener
    private void RegisterButtonListener()
    {
        btnEquiptSword1.onClick.AddListener(OnClickEquipSword1);
        btnEquiptSword2.onClick.AddListener(OnClickEquipSword2);
        btnSelectCharacter.onClick.AddListener(OnClickEquipCharacter);
        btnSelectPet.onClick.AddListener(OnClickEquipPet);
        btnStartBattle.onClick.AddListener(OnClickStartBattle);
    }

    void OnClickEquipSword1()
    {
        // The bool reaches EquipWeaponPanel.Show as the slot flag; true means slot 1.
        Menu.Instance.ShowEquipWeaponPanel(true);
    }

    void OnClickEquipSword2()
    {
        Menu.Instance.ShowEquipWeaponPanel(false);
    }

    void OnClickEquipCharacter()
    {
        Menu.Instance.ShowEquipCharacterPanel();
    }

    void OnClickEquipPet()
    {
        Menu.Instance.ShowEquipPetPanel();
    }

    void OnClickStartBattle()
    {
        // Only in story mode with a normal map item are the zone and level saved and
        // OnPreStartBattle dispatched. In every case the icon is updated, the game scene loads and
        // the panel hides.
        if (Global.Instance.GameMode == GameMode.StoryMode)
        {
            if (mapItemSelected != null)
            {
                PrefData.CurrentZone = mapItemSelected.data.zone;
                PrefData.CurrentLevel = mapItemSelected.data.level;
                EventDispatcher.Dispatch(EventID.OnPreStartBattle, mapItemSelected);
            }
        }
      
        MenuEndGame.Instance.IngamePanel.UpdateCharacterIcon();
        
        Global.Instance.GoGameScene();
        
        Hide(true);
    }

#endregion
}
