using System.Text;
using TMPro;
using UnityEngine;

/// <summary>
/// Story tab of a hero: the road of its levels, with what each level brings and how far the hero
/// has come along it.
/// </summary>
public class InventoryStoryContent : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI txtTitle;
    [SerializeField] private TextMeshProUGUI txtStory;

    private CharacterInfor charInfor;

    private void OnEnable()
    {
        if (charInfor != null)
        {
            OnChangeInventoryData(charInfor);
        }
    }

    public void OnChangeInventoryData(CharacterInfor infor)
    {
        charInfor = infor;
        // Kept while hidden; OnEnable shows it.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        txtTitle.text = infor.Name;
        StringBuilder story = new StringBuilder();
        for (int i = 0; i < infor.LevelInfors.Count; i++)
        {
            CharacterLevelInfor level = infor.LevelInfors[i];
            story.AppendFormat("LV.{0}: HP {1}, DMG {2}{3}", i + 1, level.HP, level.Dmg, i <= infor.currentLevel ? " (reached)" : string.Empty);
            story.AppendLine();
        }
        txtStory.text = story.ToString().TrimEnd();
    }
}
