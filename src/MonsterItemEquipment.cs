/*
 * A single mission row showing a description, a quantity, the target's icon and an optional star
 * sprite.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MonsterItemEquipment : MonoBehaviour
{

    [SerializeField] TextMeshProUGUI content;
    [SerializeField] TextMeshProUGUI quantity;
    [SerializeField] Image monsterIcon;
    [SerializeField] Image star;

    public void SetInfor(string content, string quantity, Sprite monsterIcon, Sprite star = null)
    {
        this.content.text = content;
        this.quantity.text = quantity;
        this.monsterIcon.sprite = monsterIcon;
        // A null star leaves the star image's previous sprite in place.
        if (star != null)
        {
            this.star.sprite = star;
        }

        // The icon is fitted after the new sprite is assigned.
        this.monsterIcon.GetComponent<FitSizeTool>().OnFitSize();
    }

    /// <summary>
    /// An editor context-menu action that fills the references from the child paths Content,
    /// Quantity, Icon/Border/Icon and Icon/Star.
    /// </summary>
    [ContextMenu("Get Reference")]
    void GetReference()
    {
        content = transform.Find("Content").GetComponent<TextMeshProUGUI>();
        quantity = transform.Find("Quantity").GetComponent<TextMeshProUGUI>();
        monsterIcon = transform.Find("Icon").Find("Border").Find("Icon").GetComponent<Image>();
        star = transform.Find("Icon").Find("Star").GetComponent<Image>();
    }
}
