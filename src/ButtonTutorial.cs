using Sydelio.Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks a button as a step of the home tutorial (TutorialControlUI.AddButtonTutorial adds it with
/// its own Canvas). A tap on the button while it is the step being shown, that is while its canvas
/// is lifted above the mask, dispatches OnButtonStepClicked with that Canvas.
/// </summary>
public class ButtonTutorial : MonoBehaviour
{
    private Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(OnButtonClicked);
        }
    }

    private void OnDestroy()
    {
        if (button != null)
        {
            button.onClick.RemoveListener(OnButtonClicked);
        }
    }

    private void OnButtonClicked()
    {
        // The canvas is looked up at tap time because AddButtonTutorial adds it after this
        // component. Once the tutorial is played, the same buttons are ordinary buttons again.
        var canvas = GetComponent<Canvas>();
        if (canvas == null || !canvas.overrideSorting || PrefData.PlayedTutorial)
        {
            return;
        }

        EventDispatcher.Dispatch(EventKey.OnButtonStepClicked, canvas);
    }
}
