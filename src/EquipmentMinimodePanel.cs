/*
 * Fills the minimode description panel for one mode and opens it. Show always sets the heading,
 * then picks the body text and level label for the given mode. The body texts come from three
 * inspector text fields and the labels are fixed strings. An unmatched mode leaves the body and
 * label from the previous call. The scroll view is reset before the panel is activated.
 */
using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentMinimodePanel : MonoBehaviour
{
    [Header("Minimode references")]
    [SerializeField]
    private RectTransform miniModeDescription;
    [SerializeField]
    private ScrollRect miniModeScrollRect;
    [SerializeField]
    private TMP_Text txtName;
    [SerializeField]
    private TMP_Text txtLevel;
    [SerializeField]
    private TMP_Text txtMiniModeContent;

    [SerializeField][TextArea]
    string defendContent;
    [SerializeField][TextArea]
    string matrixContent;
    [SerializeField][TextArea]
    string jumpQuestContent;

    public void Show(MiniModeType type)
    {
        txtName.text = "Mini Mode";
        switch (type)
        {
            case MiniModeType.DEFEND:
                txtMiniModeContent.text = defendContent;
                txtLevel.text = "Cuisine Sprint";
                break;
            case MiniModeType.MATRIX:
                txtMiniModeContent.text = matrixContent;
                txtLevel.text = "Sky Labyrinth";
                break;
            case MiniModeType.JUMPQUEST:
                txtMiniModeContent.text = jumpQuestContent;
                txtLevel.text = "Frosty Leap";
                break;
        }
        // A vertical normalized position of 1 is the top of the scroll content, so each newly
        // shown mode starts with its text scrolled up.
        miniModeScrollRect.verticalNormalizedPosition = 1;
        miniModeDescription.gameObject.SetActive(true);
    }
}
