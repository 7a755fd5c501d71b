using UnityEngine;

/// <summary>
/// Starts the game scene: loads the player's data, then opens the intro for a player who has not
/// played the tutorial, else the home screen behind the loading curtain.
/// </summary>
public class GameLoader : MonoBehaviour
{
    [SerializeField] private CanvasIntro canvasIntro;

    private void Awake()
    {
        DataManager.instance.InitData(OnDataLoaded);
    }

    private void OnDataLoaded()
    {
        if (!PrefData.PlayedTutorial)
        {
            canvasIntro.gameObject.SetActive(true);
            return;
        }
        CanvasLoading.Instance.LoadingIn(Global.Instance.GoHomeScene);
    }
}
