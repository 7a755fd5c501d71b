/*
 * The character inventory view with three tab contents: stats, skins and story. AssignVariable
 * fills contents in that order, and Awake selects tab 0 after the base setup runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterExtendContent : InventoryExtendBase
{
    [Header("List Content")]
    public CharacterStatsContent StatsContent;
    public CharacterSkinsContent SkinsContent;
    public InventoryStoryContent StoryContent;

    public override void AssignEventToButton()
    {
        base.AssignEventToButton();
    }

    public override void AssignVariable()
    {
        base.AssignVariable();
        contents = new RectTransform[3] { StatsContent.GetComponent<RectTransform>(), SkinsContent.GetComponent<RectTransform>(), StoryContent.GetComponent<RectTransform>() };
    }

    public override void Awake()
    {
        base.Awake();
        OnTheBtnTabSelected(0);
    }
}
