/*
 * A debug panel that edits the local player's data: owned materials, currencies, unlocks, saved
 * progress, the immortal flag and audio settings, next to a live device clock. Start fills each
 * dropdown and binds each button. Every dropdown keeps a placeholder at index 0, so the apply
 * handlers treat 0 as no action and map higher indexes to actions in the order the options were
 * added. Changes go straight to PrefData, DataManager or Utilities, and closing recycles the
 * panel's game object.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class UtilitiesPanel : MonoBehaviour
{
    [SerializeField] private Button BtnClose;
    [SerializeField] private ButtonBase BtnImmortal;

    [SerializeField] private Dropdown DropDownMaterial;
    [SerializeField] private InputField inputNumberMat;
    [SerializeField] private Button BtnDropDownAdd;
    [SerializeField] private Button BtnAddAll;
    [SerializeField] private Button BtnRemoveAll;

    [SerializeField] private Dropdown dropdownCurrency;
    [SerializeField] private InputField inputCurrencyValue;
    [SerializeField] private Button btnAddCurrency;
    [SerializeField] private Button btnRemoveCurrency;

    [SerializeField] private Dropdown dropdownUnlock;
    [SerializeField] private Button btnApplyUnlock;
  
    [SerializeField] private Dropdown dropdownDataOption;
    [SerializeField] private Button btnApplyData;


    // Toggle
    [SerializeField] private Text TxtCurrentTime;
    [SerializeField] private Toggle ToggleBGM, ToggleSE, ToggleTestMap,ToggleTestCatAds, ToggleDebugLog;

    [SerializeField] private Slider SliderBGM, SliderSE;


    /// <summary>
    /// Cached copy of PrefData.ImmortalMode, refreshed whenever the button title is rebuilt.
    /// </summary>
    private bool IsImmortalMode;

    private void Awake()
    {
        // Runs before Start so the immortal button shows the stored state from the first frame.
        UpdateImmortalText();
    }

    private void Start()
    {
        BtnClose.onClick.AddListener(Hide);
        
        BtnImmortal.onClick.AddListener(SetImmortalMode);

        SetupDropDownDataOption();
        btnApplyData.onClick.AddListener(ApplyClearData);

        SetupDropDownCurrencyOption();
        btnAddCurrency.onClick.AddListener(AddCurrency);
        btnRemoveCurrency.onClick.AddListener(RemoveCurrency);

        SetupDropDownMaterialOption();
        BtnDropDownAdd.onClick.AddListener(AddMaterial);
        BtnAddAll.onClick.AddListener(AddAllMaterial);
        BtnRemoveAll.onClick.AddListener(RemoveAllMaterial);

        SetupDropDownUnlockOption();
        btnApplyUnlock.onClick.AddListener(ApplyUnlock);

        UpdateMusicAndSound();

        // The lambdas ignore the new value and pass the control itself, and the handlers read its
        // current value.
        SliderBGM.onValueChanged.AddListener((a) => { OnSliderBGMChanged(SliderBGM); });
        SliderSE.onValueChanged.AddListener((a) => { OnSliderSEChanged(SliderSE); });
        ToggleBGM.onValueChanged.AddListener((a) => { OnToggleBGMChanged(ToggleBGM); });
        ToggleSE.onValueChanged.AddListener((a) => { OnToggleSEChanged(ToggleSE); });
    }

    private void Update()
    {
        // Uses the device's local clock, not the server time that the home screen's daily-login
        // check reads.
        TxtCurrentTime.text = "Time: " + DateTime.Now;
    }

    private void AddMaterial()
    {
        // An empty amount or the placeholder option adds nothing.
        if (inputNumberMat.text.Equals(string.Empty) || inputNumberMat.text.Length == 0 ||
            DropDownMaterial.value == 0)
            return;
        var num = int.Parse(inputNumberMat.text);
        // Dropdown index 1 is the first material, so the index is shifted by one; for example,
        // option 3 adds to Datas[2].
        DataManager.instance.OwnedMaterials.AddItem(
            DataManager.instance.MaterialBaseData.Datas[DropDownMaterial.value - 1], num);
    }


    private void AddAllMaterial()
    {
        // An empty amount adds nothing, as for the single material above.
        if (inputNumberMat.text.Length == 0) return;
        var num = int.Parse(inputNumberMat.text);
        // Every material entry receives the same amount.
        foreach (var mat in DataManager.instance.MaterialBaseData.Datas)
        {
            DataManager.instance.OwnedMaterials.AddItem(mat, num);
        }
    }

    private void RemoveAllMaterial()
    {
        // Every owned item with a non-empty Id is dropped, then Save is called on the list.
        DataManager.instance.OwnedMaterials.items.RemoveAll(w => !w.Id.Equals(string.Empty));
        DataManager.instance.OwnedMaterials.Save();
    }

    private void SetupDropDownMaterialOption()
    {
        DropDownMaterial.ClearOptions();
        DropDownMaterial.options.Add(new Dropdown.OptionData("---Select Material---"));
        // Options follow the order of MaterialBaseData.Datas, which the index shift in AddMaterial
        // depends on.
        foreach (var data in DataManager.instance.MaterialBaseData.Datas)
        {
            DropDownMaterial.options.Add(new Dropdown.OptionData(data.Name));
        }
    }

    private void UpdateMusicAndSound()
    {
    }

    private void OnSliderBGMChanged(Slider s)
    {
        SoundManager.instance.SetBGMVolume(s.value);
    }

    private void OnSliderSEChanged(Slider s)
    {
        SoundManager.instance.SetSEVolume(s.value);
    }

    private void OnToggleBGMChanged(Toggle change)
    {
    }

    private void OnToggleSEChanged(Toggle change)
    {
        // Reads ToggleSE directly; it is the only toggle wired to this handler, so it is the one
        // that changed.
        SoundManager.instance.SetSeStatus(ToggleSE.isOn);
    }

    private void OnToggleTestMapChanged(Toggle change)
    {
    }

    private void UpdateImmortalText()
    {
        IsImmortalMode = PrefData.ImmortalMode;
        BtnImmortal.SetTitle("Set immortal " + (IsImmortalMode ? "ON" : "OFF"),
            ButtonBase.TitleType.Text);
    }

    private void SetImmortalMode()
    {
        // Flips the stored flag, then rebuilds the title from the stored value so the text and
        // IsImmortalMode both match it.
        PrefData.ImmortalMode = !PrefData.ImmortalMode;
        UpdateImmortalText();
    }

    private void SetupDropDownCurrencyOption()
    {
        dropdownCurrency.ClearOptions();
        dropdownCurrency.options.Add(new Dropdown.OptionData("---Select Currency---"));
        // Options 1 to 5 are Coin, Gem, CSpells, SSpells and PSpells. The switch cases in
        // AddCurrency and RemoveCurrency follow this order, with the three spell kinds going to
        // hero, sword and pet.
        dropdownCurrency.options.Add(new Dropdown.OptionData("Coin" , Global.Instance.SpriteCache.GetCommonSprite("icon_coin")));
        dropdownCurrency.options.Add(new Dropdown.OptionData("Gem", Global.Instance.SpriteCache.GetCommonSprite("icon_gem")));
        dropdownCurrency.options.Add(new Dropdown.OptionData("CSpells", Global.Instance.SpriteCache.GetCommonSprite("spell_hero")));
        dropdownCurrency.options.Add(new Dropdown.OptionData("SSpells", Global.Instance.SpriteCache.GetCommonSprite("spell_hero")));
        dropdownCurrency.options.Add(new Dropdown.OptionData("PSpells", Global.Instance.SpriteCache.GetCommonSprite("spell_hero")));
    }

    private void AddCurrency()
    {
        var num = int.Parse(inputCurrencyValue.text);
        // Negative input is ignored, and the placeholder at index 0 matches no case.
        if (num < 0)
            return;
        switch (dropdownCurrency.value)
        {
            case 1:
                PrefData.UpdateCoin(num, false, true);
                break;
            case 2:
                PrefData.UpdateGem(num, false, true);
                break;
            case 3:
                PrefData.UpdateSpellsHero(num,true);
                break;
            case 4:
                PrefData.UpdateSpellsSword(num, true);
                break;
            case 5:
                PrefData.UpdateSpellsPet(num, true);
                break;
        }
    }

    private void RemoveCurrency()
    {
        var num = int.Parse(inputCurrencyValue.text);
        if (num < 0)
            return;
        switch (dropdownCurrency.value)
        {
            case 1:
                // Removal passes the negated amount, so entering 50 sends -50.
                PrefData.UpdateCoin(-num, false, true);
                break;
            case 2:
                PrefData.UpdateGem(-num, false, true);
                break;
            case 3:
                PrefData.UpdateSpellsHero(-num,true);
                break;
            case 4:
                PrefData.UpdateSpellsSword(-num , true);
                break;
            case 5:
                PrefData.UpdateSpellsPet(-num, true);
                break;
        }
    }

    private void SetupDropDownUnlockOption()
    {
        dropdownUnlock.ClearOptions();
        dropdownUnlock.options.Add(new Dropdown.OptionData("---Select Unlock---"));
        dropdownUnlock.options.Add(new Dropdown.OptionData("Unlock All Skin"));
        dropdownUnlock.options.Add(new Dropdown.OptionData("Unlock All Sword"));
        dropdownUnlock.options.Add(new Dropdown.OptionData("Unlock All Level"));
        dropdownUnlock.options.Add(new Dropdown.OptionData("Clear All Level Data"));
    }

    private void ApplyUnlock()
    {
        // Indexes follow the option order: 1 skins, 2 swords, 3 levels, 4 clear level data, and 0
        // does nothing.
        switch (dropdownUnlock.value)
        {
            case 1:
                UnlockAllCharacter();
                break;
            case 2:
                UnlockAllSword();
                break;
            case 3:
                UnlockAllLevel();
                break;
            case 4:
                ClearAllLevelData();
                break;
        }
    }

    private void UnlockAllCharacter()
    {
        DataManager.instance.UnlockAllCharacter();
    }

    private void UnlockAllSword()
    {
        DataManager.instance.UnlockAllSword();
    }

    private void UnlockAllLevel()
    {
        DataManager.instance.UnlockAllMap();
    }

    private void ClearAllLevelData()
    {
        DataManager.instance.ClearAllMapData();
    }

    private void SetupDropDownDataOption()
    {
        dropdownDataOption.ClearOptions();
        dropdownDataOption.options.Add(new Dropdown.OptionData("---Select Data Option---"));
        dropdownDataOption.options.Add(new Dropdown.OptionData("Clear All Local Data"));
        dropdownDataOption.options.Add(new Dropdown.OptionData("Clear Server User Data"));
        dropdownDataOption.options.Add(new Dropdown.OptionData("Reset Daily Login"));
    }

    private void ApplyClearData()
    {
        // 1 clears local data and restarts, 2 clears server user data, 3 resets the daily login,
        // and 0 does nothing.
        switch (dropdownDataOption.value)
        {
            case 1:
                ClearAllGameData();
                break;
            case 2:
                ClearServerUserData();
                break;
            case 3:
                ResetDailyLogin();
                break;

        }
    }

    private void ClearAllGameData()
    {
        DataManager.instance.ClearAllData();
        // The app restarts right after the local data is cleared.
        Utilities.RestartApplication();
    }

    private void ClearServerUserData()
    {
        Utilities.ClearServerUserData();
    }

    private void ResetDailyLogin()
    {
        // These are the values HomeScene.CheckDailyLogin treats as never checked in, so rerunning
        // it shows the daily reward badge; this needs HomeScene.Instance to be set.
        PrefData.DailyRewardChecked = 0;
        PrefData.DailyRewardCheckinDate = DateTime.MinValue;
        HomeScene.Instance.CheckDailyLogin();
    }

    public void Logout()
    {
    }

    public void AddMiniModeT1(int amount)
    {
        // Each of these adds to a current-season amount stored under its own target key.
        PrefData.AddCurrentSeasonAmount("TARGET1_AMOUNT", amount);
    }

    public void AddMiniModeT2(int amount)
    {
        PrefData.AddCurrentSeasonAmount("TARGET2_AMOUNT", amount);
    }

    public void AddMiniModeT3(int amount)
    {
        PrefData.AddCurrentSeasonAmount("TARGET3_AMOUNT", amount);
    }

    public void OnDebugLogChanged()
    {
        // Copies the debug-log toggle's state into Utilities.ShowDebugLogPanel.
        Utilities.ShowDebugLogPanel = ToggleDebugLog.isOn;
    }

    private void Hide()
    {
        // Hides the panel by recycling its game object.
        gameObject.Recycle();
    }
}
