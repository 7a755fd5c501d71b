/*
 * Boss level button whose boss icon visibility also picks the button material: showing the icon
 * uses material 0, hiding it uses material 1. Selecting the item hides the icon, and references
 * are wired without level text.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryMapBossItem : StoryMapNormalItem
{
    [SerializeField] private GameObject bossIcon;
    public override void SetSelected(Transform currentCharacter)
    {
        base.SetSelected(currentCharacter);
        ShowBossIcon(false);
    }

    public void ShowBossIcon(bool show)
    {
        // Skips when no icon is set or it already matches, so the material changes only on a real
        // toggle.
        if (bossIcon == null || bossIcon.activeSelf == show)
        {
            return;
        }

        bossIcon.SetActive(show);
        SetGrayButton(!show);
    }

    public void SetGrayButton(bool grayEnable)
    {
        this.GetComponent<Image>().material = Global.Instance.PrefabCache.GetMaterialColor(grayEnable?1:0);
    }

    public void SetReferenceObjectBoss(GameObject bossIcon, GameObject[] stars, GameObject mainBtn, GameObject lockGr, GameObject unlockGr)
    {
        this.bossIcon = bossIcon;
        SetReferenceObjectNormal(null, stars, mainBtn, lockGr, unlockGr);
    }
}
