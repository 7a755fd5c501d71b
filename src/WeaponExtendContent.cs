/*
 * Tabbed detail area for a weapon. AssignVariable collects the stats, skins, path and craft
 * content panels into contents in that order and hides all four, and OpenBeganContent selects the
 * craft tab.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponExtendContent : InventoryExtendBase
{
    [Header("List Content")] 
    public WeaponStatsContent StatsContent;
    public WeaponSkinsContent SkinsContent;
    public InventoryPathContent PathContent;
    public WeaponCraftContent BeganContent;
    
    #region For Button Action
    public void OpenBeganContent()
    {
        // Index 3 is BeganContent in the order AssignVariable builds.
        OnTheBtnTabSelected(3);
    }
    #endregion

    public override void AssignEventToButton()
    {
        base.AssignEventToButton();
    }

    public override void AssignVariable()
    {
        base.AssignVariable();
        contents = new RectTransform[] 
        {
            StatsContent.GetComponent<RectTransform>(),
            SkinsContent.GetComponent<RectTransform>(),
            PathContent.GetComponent<RectTransform>(),
            BeganContent.GetComponent<RectTransform>()
        };
        for (int i = 0; i < contents.Length; i++)
        {
            contents[i].gameObject.SetActive(false);
        }
    }

    public override void Awake()
    {
        base.Awake();
        if (!useTestMode)
        {
        }
    }

}
