/*
 * Keeps one persistent Global object that holds shared caches, config and the current game state
 * and mode. It switches the single loaded scene between the home UI and gameplay by toggling
 * tagged root objects. Instance is set either by Init, which builds the object, or by Awake on an
 * object already in a scene, and InitData then keeps it across scene loads. LoadVariables must run
 * before GoHomeScene or GoGameScene, since both use the objects and camera it finds. GoGameScene
 * reads the mode set earlier by SetGameMode or SetSpecialMode to pick which gameplay to start.
 */
using UnityEngine;
using Sydelio.Common;
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;

public class Global : MonoBehaviour
{
    #region PUBLIC VARIABLE
    public SpriteCache SpriteCache;
    public PrefabCache PrefabCache;
    public GameConfig GameConfig;
    /// <summary>
    /// Zone chosen by SetSpecialMode; GoGameScene passes it, cast to int, to special gameplay and
    /// spends one of its play times.
    /// </summary>
    public ZoneName zoneClicked;

    #endregion

    #region PRIVATE VARIABLE
    private GameObject ingameObj;
    private GameObject uiObj;
    private ProCamera2D camera;
    #endregion
    #region GETTER
    public ScreenRatio ScreenRatio { get; private set; }
    public GameState GameState { get; private set; }
    public GameMode GameMode { get; private set; }
    public static Global Instance { get; private set; }
    #endregion
    #region STATIC METHOD


    /// <summary>
    /// Creates the Global object only when no instance exists yet, so repeated calls do nothing.
    /// </summary>
    public static void Init()
    {
        if (Instance != null)
        {
            return;
        }
        Instance = new GameObject("Global").AddComponent<Global>();
        Instance.InitData();
    }
    #endregion
    #region MONO METHOD
    void Awake()
    {
        // Only the first Global becomes Instance and gets InitData; a later one in a loaded scene
        // stays a plain component.
        if (Instance == null)
        {
            Instance = this;
            InitData();
        }
    }
    #endregion
    #region PUBLIC METHOD
    void InitData()
    {
        ScreenRatio = Utilities.GetRatio();
        SetGameMode(GameMode.StoryMode);
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Finds the tagged roots and the ProCamera2D on the main camera, so GameManager.Instance and
    /// its MainCamera must already exist.
    /// </summary>
    public void LoadVariables()
    {
        ingameObj = GameObject.FindGameObjectWithTag("Ingame");
        uiObj = GameObject.FindGameObjectWithTag("UI");
        camera = GameManager.Instance.MainCamera.GetComponent<ProCamera2D>();
    }

    public void SetGameState(GameState state)
    {
        if (state == this.GameState)
        {
            return;
        }

        this.GameState = state;
    }

    public void SetSpecialMode(ZoneName zone)
    {
        zoneClicked = zone;
        SetGameMode(GameMode.SpecialMode);
    }

    public void SetGameMode(GameMode mode)
    {
        if (mode == this.GameMode)
        {
            return;
        }
        this.GameMode = mode;
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Swaps the music, marks the home state, shows the UI over gameplay and eases the camera size
    /// to 9.6 over 0.1 seconds before telling listeners to refresh achievements.
    /// </summary>
    public void GoHomeScene()
    {
        SoundManager.instance.StopIngameBgm();
        SoundManager.instance.PlayLobbyBgm();
        SetGameState(GameState.HomeUIs);
        uiObj.SetActive(true);
        ingameObj.SetActive(false);
        // update ParallaxEffect (ProCamera2DParallax component) in Ingame camera
        camera.UpdateScreenSize(9.6f, 0.1f, EaseType.EaseIn);

        EventDispatcher.Dispatch(EventKey.OnUpdateAchievement);
    }

    public void GoGameScene()
    {
        SetGameState(GameState.Playing);
        // update ParallaxEffect (ProCamera2DParallax component) in Ingame camera
        camera.UpdateScreenSize(6.5f, 0.1f, EaseType.EaseOut);
        // Only story, mini and fallback modes report mission progress; special and tutorial runs
        // do not.
        bool dispatchMissionComplete = false;
        switch (this.GameMode)
        {
            case GameMode.StoryMode:
                GameManager.Instance.GoToStoryModeGamePlay();
                dispatchMissionComplete = true;
                break;
            case GameMode.SpecialMode:
                GameManager.Instance.GoToSpecialModeGamePlay((int)zoneClicked);
                // Each entry into special mode uses up one play for the chosen zone.
                PrefData.MinusPlaySpecialTimes(zoneClicked);
                break;
            case GameMode.MiniMode:
                GameManager.Instance.GoToMiniModeGamePlay();
                dispatchMissionComplete = true;
                break;
            case GameMode.Tutorial:
                GameManager.Instance.GoTutorialGamePlay();
                break;
            // Any other mode starts story gameplay.
            default:
                GameManager.Instance.GoToStoryModeGamePlay();
                dispatchMissionComplete = true;
                break;
        }
        // Scene roots swap after gameplay setup is requested, and the mission event fires last,
        // once the special character manager is initialised.
        uiObj.SetActive(false);
        ingameObj.SetActive(true);

        Singleton<SpecCharacterManager>.Instance.Init();

        if (dispatchMissionComplete)
            EventDispatcher.Dispatch(EventKey.OnMissionComplete);
    }

    public void GoGameScene(GameMode mode)
    {
        SetGameMode(mode);
        GoGameScene();
    }

    #endregion

    #region PRIVATE METHOD

    #endregion

    #region EVENT HANDLER

    #endregion

    #region PROPERTY CHANGED HANDLER

    #endregion

}
