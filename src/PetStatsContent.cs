/*
 * Shows a pet's current level, stats, skins and the cost of the next level, and upgrades the pet
 * through the feed button. A pet passed in is cached even while the panel is hidden. OnEnable,
 * SPELLS_UPDATED and a successful feed all redraw from that cache. Each redraw also animates a
 * progress bar toward the share of levels reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Sydelio.Common;
using UnityEngine.UI;
using TMPro;

public class PetStatsContent : MonoBehaviour
{

    [SerializeField]
    private Color colorNotEnoughSpells;

    [SerializeField]
    private PetBagPanel petBagPanel;

    [SerializeField]
    private ButtonBase btnFeed;

    [Header("Pet Info")]
    [SerializeField] private TextMeshProUGUI levelProgress;
    [SerializeField] private Image[] petSkinsImg;
    [SerializeField] private TextMeshProUGUI[] petSkinsNames;
    [SerializeField] private RectTransform progressInovative;
    [SerializeField] private TextMeshProUGUI txtDescription;
    [SerializeField] private TextMeshProUGUI txtCost;
    [SerializeField] private MaterialPackContent materialPackContent;
    [SerializeField] private Transform[] incrementDetail;

    private PetInfor petInfor;
    private Coroutine inovateBarRoutine;

    private void OnEnable()
    {
        // Redraws only when a pet has already been cached. ReloadInventoryData tests the field,
        // not its argument.
        ReloadInventoryData(petInfor);
    }

    public void ReloadInventoryData(PetInfor infor)
    {
        if (petInfor != null)
        {
            OnChangeInventoryData(infor);
        }
    }

    public void OnChangeInventoryData(PetInfor infor)
    {
        petInfor = infor;

        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // currentLevel is zero-based, so level index 2 out of 5 levels reads LEVEL 3/5.
        levelProgress.text = string.Format("LEVEL {0}/{1}", (petInfor.currentLevel + 1), petInfor.LevelInfos.Count);
        txtDescription.text = petInfor.Description;

        PetLevelInfor level = petInfor.LevelInfos[petInfor.currentLevel];
        UpdateIncrementDetail(level);

        // Skin slots are indexed by skin position, so petSkinsImg and petSkinsNames need at least
        // as many entries as the pet has skins.
        for (int i = 0; i < petInfor.ListSkin.Count; i++)
        {
            Sprite skinImg = Global.Instance.SpriteCache.GetPetSprite(petInfor.ListSkin[i].ImgName);
            Image petSkinImg = petSkinsImg[i];
            petSkinImg.sprite = skinImg;
            petSkinImg.SetNativeSize();
            petSkinImg.rectTransform.sizeDelta *= 0.5f;
            petSkinImg.rectTransform.pivot = ImageTool.GetPivot(skinImg);
            petSkinImg.rectTransform.anchoredPosition = Vector2.zero;
            petSkinImg.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;


            petSkinsNames[i].text = petInfor.ListSkin[i].Name;

        }

        // The last level counts as max, for example index 4 of 5 levels. At max, the feed button
        // and the material pack are hidden and the cost reads 0.
        bool isMaxLevel = petInfor.currentLevel >= petInfor.LevelInfos.Count - 1;
        btnFeed.gameObject.SetActive(!isMaxLevel);
        txtCost.text = isMaxLevel ? "0" : petInfor.NextLevelInfor.Cost.ToString();
        if (!isMaxLevel)
            txtCost.color = petInfor.NextLevelInfor.Cost <= PrefData.CurrentSpellsPet ? Color.white : colorNotEnoughSpells;
        materialPackContent.gameObject.SetActive(!isMaxLevel);

        OnUpgradeNewPetEffect();
        materialPackContent.Update3Materials(infor.MaterialNeedNext, true, false);
    }

    /// <summary>
    /// The slots in incrementDetail are, in order: HP, crit percent, crit damage, extra character
    /// damage, then damage. Only damage has no plus sign.
    /// </summary>
    void UpdateIncrementDetail(PetLevelInfor level)
    {
        string valueAdded = "+";
        int hp = level.HP;
        SetUpDetail(hp, incrementDetail[0], valueAdded);

        int critPercent = level.CritPercent;
        SetUpDetail(critPercent, incrementDetail[1], valueAdded);

        int critDmg = level.DmgCrit;
        SetUpDetail(critDmg, incrementDetail[2], valueAdded);

        int extraDmg = level.ExtraCharDmg;
        SetUpDetail(extraDmg, incrementDetail[3], valueAdded);

        int dmg = level.Dmg;
        SetUpDetail(dmg, incrementDetail[4]);
    }

    void SetUpDetail(float value, Transform element, string addChar = "")
    {
        // A value of zero or less hides the row. The text search also looks through inactive
        // children.
        element.gameObject.SetActive(value > 0);
        element.GetComponentInChildren<TextMeshProUGUI>(true).text = addChar + value;
    }

    /// <summary>
    /// Eases offsetMax from its start to the target over time seconds, following the sine of an
    /// angle that rises toward 90°. With time 0.2, after 0.1 s the bar is sin(45°) ≈ 0.71 of the
    /// way. The loop ends early if the object is deactivated, then snaps to the target.
    /// </summary>
    IEnumerator InovateBar(RectTransform progress, Vector2 targetOffsetMax, float time)
    {
        Vector2 originOffsetMax = progress.offsetMax;
        float angle = 0;
        float timeRun = time;
        while (timeRun >= 0 && gameObject.activeInHierarchy)
        {
            angle += (Time.deltaTime / time) * 90 * Mathf.PI / 180;
            progress.offsetMax = Vector2.Lerp(originOffsetMax, targetOffsetMax, Mathf.Sin(angle));
            timeRun -= Time.deltaTime;
            yield return null;
        }
        progress.offsetMax = targetOffsetMax;
    }

    void AssignButtonEvent()
    {
        btnFeed.onClick.AddListener(OnFeedClicked);
    }

    void OnFeedClicked()
    {
        // Only a successful upgrade refreshes the left panel with the new one-based level and
        // redraws.
        if (DataManager.instance.UpgradePet(petInfor))
        {
            petBagPanel.InventoryLeftPanelInfo.UpdateWeaponInfo(InventoryPageType.Pet, petInfor.currentLevel + 1, petInfor.Name, Global.Instance.SpriteCache.GetPetSprite(petInfor.ImgName));
            ReloadInventoryData(petInfor);
        }
    }

    private void OnSpellsUpdated()
    {
        ReloadInventoryData(petInfor);
    }

    private void Awake()
    {
        AssignButtonEvent();
        EventDispatcher.AddListener((ushort)GameEvent.SPELLS_UPDATED, OnSpellsUpdated);
    }


    private void OnDestroy()
    {
        EventDispatcher.RemoveListener((ushort)GameEvent.SPELLS_UPDATED, OnSpellsUpdated);
    }

    private void OnUpgradeNewPetEffect()
    {
        // diff is the share of levels not yet reached. Level index 1 of 4 gives 1 - 2/4 = 0.5, so
        // the right edge is pulled in by half the parent's width. Any running animation is stopped
        // first so that two never drive the bar at once.
        float maxWidth = progressInovative.parent.GetComponent<RectTransform>().rect.width;
        float diff = 1 - ((float)(petInfor.currentLevel + 1) / petInfor.LevelInfos.Count);
        if (inovateBarRoutine != null)
            StopCoroutine(inovateBarRoutine);
        Vector2 targetOffsetMax = new Vector2(-diff * maxWidth, progressInovative.offsetMax.y);
        inovateBarRoutine = StartCoroutine(InovateBar(progressInovative, targetOffsetMax, 0.2f));
    }
    private void OnDisable()
    {
        StopAllCoroutines();
    }
}
