/*
 * Builds and refreshes the achievement list. The first UpdateData spawns one AchievementItem row
 * per entry in achievementData. Later calls only refresh the existing rows. After either path, the
 * rows are re-sorted so their order in itemContainer follows each item's priority and then its Id.
 * Rows call SortCells back through Menu.Instance.AchievementPanel once their progress is laid out.
 * Hiding the panel dispatches OnUpdateAchievement.
 */
using System.Collections.Generic;
using Sydelio.Common;
using Sydelio.SwordMan.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class AchievementPanel : MonoFrame
{
    /// <summary>
    /// These five pref keys are matched by AchievementItem. It reads their values from weapon data
    /// instead of PrefData.
    /// </summary>
    public const string CRAFT_TIMES_PREF = "CRAFTED_TIMES";
    public const string UPGRADE_TIMES_PREF = "UPGRADED_TIMES";
    public const string UPGRADE_LV2_TIMES_PREF = "UPGRADED_LV2";
    public const string UPGRADE_LV5_TIMES_PREF = "UPGRADED_LV5";
    public const string UPGRADE_LV8_TIMES_PREF = "UPGRADED_LV8";
    
    [SerializeField] private Sydelio.SwordMan.UI.AchievementData achievementData;
    [SerializeField] private Transform itemContainer;
    [SerializeField] private GameObject itemPrefab;
    /// <summary>
    /// Holds only spawned rows that carry an AchievementItem, so it can be shorter than
    /// lsAchievementInfor.
    /// </summary>
    private List<AchievementItem> achievementItems;

    /// <summary>
    /// False until the first UpdateData has spawned the rows, which happens only once per panel
    /// instance.
    /// </summary>
    private bool initialized;

    public void UpdateData()
    {
        if (initialized)
        {
            for (int i = 0; i < achievementItems.Count; i++)
            {
                achievementItems[i].UpdateUI();
            }
        }
        else
        {
            // The container stays hidden while rows are spawned and reordered, and is shown again
            // at the end.
            itemContainer.gameObject.SetActive(false);
            achievementItems = new List<AchievementItem>();
            for (int i = 0; i < achievementData.lsAchievementInfor.Count; i++)
            {
                var item = itemPrefab.Spawn(itemContainer);
                item.transform.localScale = Vector3.one;
                var component = item.GetComponent<AchievementItem>();
                if (component == null) continue;
                // The last data index is flagged so that row re-sorts the panel once its own
                // progress is set.
                component.InitData(achievementData.lsAchievementInfor[i], i == achievementData.lsAchievementInfor.Count - 1);
                achievementItems.Add(component);
            }

            initialized = true;
        }

        SortCells();
        itemContainer.gameObject.SetActive(true);
    }

    public override void Show(object arrayData = null, bool animate = true)
    {
        // The caller's data and animate flag are ignored; the frame always opens without
        // animation.
        base.Show(null, false);
        
        UpdateData();
    }

    public override void Hide(bool animated = true)
    {
        base.Hide(animated);
        EventDispatcher.Dispatch(EventKey.OnUpdateAchievement);
    }

    #region Refresh Cell

    /// <summary>
    /// OrderBy is stable, so rows with equal priority and Id keep their list order. For example,
    /// priorities 3, 1, 2 end up as 1, 2, 3.
    /// </summary>
    public void SortCells()
    {
        achievementItems = achievementItems
            .OrderBy(c => c.GetPrioty())
            .ThenBy(c => c.Id).ToList();
        // Calling SetAsLastSibling in sorted order rebuilds the sibling order in the container, so
        // the on-screen order matches the list.
        for (int i = 0; i < achievementItems.Count; i++)
            achievementItems[i].transform.SetAsLastSibling();
    }
    #endregion

    /// <summary>
    /// Lists pref key names. The last five equal the constants above.
    /// </summary>
    public static string[] ArrayPref =
    {
        "OPEN_TIMES",
        "CLEAR_M_TIMES",
        "PLAY_M_TIMES",
        "CLEAR_S_TIMES",
        "CLEAR_S_K_TIMES",
        "CLEAR_S_D_TIMES",
        "CLEAR_S_C_TIMES",
        "PLAYER_MAX_HP_TIME",
        "JUMP_TIMES",
        "AIR_J_TIMES",
        "1_HIT_1_KILL",
        "1_HIT_7_KILL",
        "1_HIT_14_KILL",
        "USE_COIN_VALUE",
        "USE_COIN_VALUE_SH",
        "USE_GEM_VALUE_SH",
        "USE_IAP_SH",
        "CRAFTED_TIMES",
        "UPGRADED_TIMES",
        "UPGRADED_LV2",
        "UPGRADED_LV5",
        "UPGRADED_LV8"
    };
}
