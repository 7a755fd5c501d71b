/*
 * Wires the send button in Awake. A click returns at once when the feedback text is empty.
 */
using UnityEngine;
using TMPro;

public class FeedbackContenPanel : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI txtFeedbackContent;

    [SerializeField]
    private ButtonBase btnSend;

    void AssignEventButton()
    {
        btnSend.onClick.AddListener(OnSendFeebackClicked);
    }

    void OnSendFeebackClicked()
    {
        if(txtFeedbackContent.text == string.Empty)
        {
            return;
        }
    }

    private void Awake()
    {
        AssignEventButton();
    }
}
