using UnityEngine;

/// <summary>
/// Starts the game scene: loads the player's data and counts the start, then opens the intro for a
/// player who has not played the tutorial, else the home screen behind the loading curtain. A
/// returning player's start also reports the tutorial trigger, fetches new mail and shows the
/// server's notice or update prompt.
/// </summary>
public class GameLoader : MonoBehaviour
{
    /// <summary>
    /// Pushed once, at the first start after the tutorial; the server sends the mail it unlocks.
    /// </summary>
    private const string TutorialDoneTrigger = "tutorial_done";

    [SerializeField] private CanvasIntro canvasIntro;

    private void Awake()
    {
        DataManager.instance.InitData(OnDataLoaded);
    }

    private void OnDataLoaded()
    {
        PrefData.OpenTimes++;
        if (!PrefData.PlayedTutorial)
        {
            canvasIntro.gameObject.SetActive(true);
            return;
        }
        DataManager.instance.PushTrigger(TutorialDoneTrigger);
        DataManager.instance.FetchNewMessage();
        CanvasLoading.Instance.LoadingIn(() =>
        {
            Global.Instance.GoHomeScene();
            DataManager.instance.ShowServerMessage();
        });
    }
}
