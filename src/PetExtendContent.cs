/*
 * Pet extend panel with three content tabs. The order of contents sets the tab indices: 0 is
 * stats, 1 is skins and 2 is the craft content, which OpenBeganContent selects.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetExtendContent : InventoryExtendBase
{
    [Header("List Content")]
    public PetStatsContent StatsContent;
    public PetSkinsContent SkinsContent;
    public PetCraftContent BeganContent;

    public void OpenBeganContent()
    {
        OnTheBtnTabSelected(2);
    }

    public override void AssignEventToButton()
    {
        base.AssignEventToButton();
    }

    public override void AssignVariable()
    {
        base.AssignVariable();
        contents = new RectTransform[] {
            StatsContent.GetComponent<RectTransform>(),
            SkinsContent.GetComponent<RectTransform>(),
            BeganContent.GetComponent<RectTransform>()
        };
        // All tabs start hidden until one is selected.
        for (int i = 0; i < contents.Length; i++)
        {
            contents[i].gameObject.SetActive(false);
        }
    }

    public override void Awake()
    {
        base.Awake();
    }
}
