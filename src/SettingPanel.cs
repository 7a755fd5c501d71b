using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings: music and sound, each with an on/off button and a volume slider, applied through
/// SoundManager. The home panel also holds the developer options (the utilities panel and the
/// on-screen debug log), shown only after EnableDebug(true); the in-game panel (ShowIngame) never
/// shows them.
/// </summary>
public class SettingPanel : MonoFrame
{
    // SoundManager has no music switch and does not hand its values back, so the panel keeps
    // what it shows under its own keys: music off is the music volume set to 0.
    private const string MusicOnKey = "SETTING_MUSIC_ON";
    private const string MusicVolumeKey = "SETTING_MUSIC_VOLUME";
    private const string SoundOnKey = "SETTING_SOUND_ON";
    private const string SoundVolumeKey = "SETTING_SOUND_VOLUME";

    [Header("Sound")]
    [SerializeField] private ButtonBase btnMusic;
    [SerializeField] private Slider sliderMusic;
    [SerializeField] private ButtonBase btnSound;
    [SerializeField] private Slider sliderSound;

    [Header("Debug")]
    [SerializeField] private ButtonBase btnUtilities;
    [SerializeField] private ButtonBase btnDebugLog;
    [SerializeField] private UtilitiesPanel utilitiesPanel;

    [SerializeField] private TextMeshProUGUI txtVersion;

    private bool debugEnabled;
    private bool ingame;

    private void Awake()
    {
        // The utilities panel opens from its button only; it closes itself (UtilitiesPanel.Hide).
        utilitiesPanel.gameObject.SetActive(false);
    }

    protected override void Start()
    {
        base.Start();
        btnMusic.onClick.AddListener(OnButtonMusicClicked);
        btnSound.onClick.AddListener(OnButtonSoundClicked);
        sliderMusic.onValueChanged.AddListener(OnSliderMusicChanged);
        sliderSound.onValueChanged.AddListener(OnSliderSoundChanged);
        btnUtilities.onClick.AddListener(OnButtonUtilitiesClicked);
        btnDebugLog.onClick.AddListener(OnButtonDebugLogClicked);
    }

    /// <summary>
    /// Menu shows the home panel with no data; ShowIngame passes true, which hides the developer
    /// options.
    /// </summary>
    public override void Show(object data = null, bool animated = true)
    {
        ingame = data is bool && (bool) data;
        base.Show(data, animated);
        txtVersion.text = "Version " + Utilities.GetGameVersion();
        UpdateSoundUI();
        UpdateDebugUI();
    }

    /// <summary>
    /// The pause panel stays below: closing the settings goes back to it.
    /// </summary>
    public void ShowIngame()
    {
        MenuEndGame.Instance.Show(this, true, true, false, true);
    }

    public void EnableDebug(bool enable)
    {
        debugEnabled = enable;
        if (!enable)
        {
            utilitiesPanel.gameObject.SetActive(false);
        }
        UpdateDebugUI();
    }

    #region Sound

    private static bool MusicOn
    {
        get { return PlayerPrefs.GetInt(MusicOnKey, 1) != 0; }
        set { PlayerPrefs.SetInt(MusicOnKey, value ? 1 : 0); }
    }

    private static float MusicVolume
    {
        get { return PlayerPrefs.GetFloat(MusicVolumeKey, 1f); }
        set { PlayerPrefs.SetFloat(MusicVolumeKey, value); }
    }

    private static bool SoundOn
    {
        get { return PlayerPrefs.GetInt(SoundOnKey, 1) != 0; }
        set { PlayerPrefs.SetInt(SoundOnKey, value ? 1 : 0); }
    }

    private static float SoundVolume
    {
        get { return PlayerPrefs.GetFloat(SoundVolumeKey, 1f); }
        set { PlayerPrefs.SetFloat(SoundVolumeKey, value); }
    }

    private void UpdateSoundUI()
    {
        btnMusic.SetTitle(MusicOn ? "Music: ON" : "Music: OFF", ButtonBase.TitleType.TMP);
        btnSound.SetTitle(SoundOn ? "Sound: ON" : "Sound: OFF", ButtonBase.TitleType.TMP);
        // Setting a slider to the value it already has raises no change, so this only redraws.
        sliderMusic.value = MusicVolume;
        sliderSound.value = SoundVolume;
        sliderMusic.interactable = MusicOn;
        sliderSound.interactable = SoundOn;
    }

    private static void ApplyMusic()
    {
        SoundManager.instance.SetBGMVolume(MusicOn ? MusicVolume : 0f);
    }

    private static void ApplySound()
    {
        SoundManager.instance.SetSEVolume(SoundVolume);
        SoundManager.instance.SetSeStatus(SoundOn);
    }

    private void OnButtonMusicClicked()
    {
        MusicOn = !MusicOn;
        ApplyMusic();
        UpdateSoundUI();
    }

    private void OnButtonSoundClicked()
    {
        SoundOn = !SoundOn;
        ApplySound();
        UpdateSoundUI();
    }

    private void OnSliderMusicChanged(float value)
    {
        MusicVolume = value;
        ApplyMusic();
    }

    private void OnSliderSoundChanged(float value)
    {
        SoundVolume = value;
        ApplySound();
    }

    #endregion

    #region Debug

    private void UpdateDebugUI()
    {
        var show = debugEnabled && !ingame;
        btnUtilities.gameObject.SetActive(show);
        btnDebugLog.gameObject.SetActive(show);
        btnDebugLog.SetTitle(Utilities.ShowDebugLogPanel ? "Debug Log: ON" : "Debug Log: OFF", ButtonBase.TitleType.TMP);
    }

    private void OnButtonUtilitiesClicked()
    {
        utilitiesPanel.gameObject.SetActive(true);
        utilitiesPanel.transform.SetAsLastSibling();
    }

    /// <summary>
    /// While the debug log is on, every Utilities.Log line is also shown in DebugLogPanel.
    /// </summary>
    private void OnButtonDebugLogClicked()
    {
        Utilities.ShowDebugLogPanel = !Utilities.ShowDebugLogPanel;
        if (Utilities.ShowDebugLogPanel)
        {
            Utilities.Log("Debug log on");
        }
        UpdateDebugUI();
    }

    #endregion
}
