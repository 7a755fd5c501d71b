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
    private Canvas canvas;

    private void Awake()
    {
        // A bag item is lifted as a whole and tapped on its select button inside it.
        button = GetComponent<Button>() ?? GetComponentInChildren<Button>(true);
        canvas = GetComponent<Canvas>();
    }

    /// <summary>
    /// The tap is heard only while the step is shown, and after the button's own listeners: the
    /// panel a step opens is built before the next step looks into it. Listening anew each frame
    /// also outlives an owner that clears the button's listeners when it redraws (StoryMapItem).
    /// </summary>
    private void LateUpdate()
    {
        if (button == null)
        {
            return;
        }
        button.onClick.RemoveListener(OnButtonClicked);
        if (IsShown())
        {
            button.onClick.AddListener(OnButtonClicked);
        }
    }

    private bool IsShown()
    {
        if (canvas == null)
        {
            canvas = GetComponent<Canvas>();
        }
        return canvas != null && canvas.overrideSorting;
    }

    private void OnButtonClicked()
    {
        // Once the tutorial is played, the same buttons are ordinary buttons again.
        if (!IsShown() || PrefData.PlayedTutorial)
        {
            return;
        }
        EventDispatcher.Dispatch(EventKey.OnButtonStepClicked, canvas);
    }
}
