/*
 * Adds two AudioSources to its object in Awake, a looping one for music and a plain one for
 * effects. It then restores three settings from PlayerPrefs, defaulting to full volume with
 * effects on. The setters clamp volumes to 0..1 and store them straight away. Music volume is
 * applied to its source, while effect volume is only exposed through SEVolume.
 */
using UnityEngine;

/// <summary>
/// Background music and sound effects, each with a volume and an on/off switch kept in PlayerPrefs.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// The first instance claims the slot; later ones still add their own audio sources.
    /// </summary>
    public static SoundManager instance;

    private const string BgmVolumeKey = "BGM_VOLUME";
    private const string SeVolumeKey = "SE_VOLUME";
    private const string SeOnKey = "SE_ON";

    public AudioClip ChestIngameAC;
    public AudioClip BarrelIngameAC;
    public SoundClip craftSuccess = new SoundClip();

    [SerializeField] private AudioClip lobbyBgm;
    [SerializeField] private AudioClip ingameBgm;
    [SerializeField] private AudioClip[] hitClips;

    private AudioSource bgmSource;
    private AudioSource seSource;
    private float bgmVolume;
    private float seVolume;
    private bool seOn;

    /// <summary>The volume sound effects play at: 0 while they are off.</summary>
    public float SEVolume => seOn ? seVolume : 0f;

    #region Unity

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
        seSource = gameObject.AddComponent<AudioSource>();
        bgmVolume = PlayerPrefs.GetFloat(BgmVolumeKey, 1f);
        seVolume = PlayerPrefs.GetFloat(SeVolumeKey, 1f);
        // Stored as 1 or 0; any non-zero value reads as on.
        seOn = PlayerPrefs.GetInt(SeOnKey, 1) != 0;
        bgmSource.volume = bgmVolume;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    #endregion

    #region Music

    public void PlayLobbyBgm()
    {
        PlayBgm(lobbyBgm);
    }

    public void StopIngameBgm()
    {
        // Stops only when the in-game track is the one playing, so lobby music is never cut here.
        if (bgmSource.clip == ingameBgm && bgmSource.isPlaying)
        {
            bgmSource.Stop();
        }
    }

    public void SetBGMVolume(float volume)
    {
        bgmVolume = Mathf.Clamp01(volume);
        bgmSource.volume = bgmVolume;
        PlayerPrefs.SetFloat(BgmVolumeKey, bgmVolume);
    }

    private void PlayBgm(AudioClip clip)
    {
        // Asking for the clip that is already playing does not restart it from the start.
        if (bgmSource.clip == clip && bgmSource.isPlaying)
        {
            return;
        }
        bgmSource.clip = clip;
        bgmSource.Play();
    }

    #endregion

    #region Sound effects

    public void PlaySE(AudioClip clip)
    {
        seSource.PlaySE(clip);
    }

    /// <summary>One of the hit sounds, at random (null when there are none).</summary>
    public AudioClip GetRandomHit()
    {
        if (hitClips == null || hitClips.Length == 0)
        {
            return null;
        }
        // Random.Range with int arguments excludes the upper bound, so every index is valid.
        return hitClips[Random.Range(0, hitClips.Length)];
    }

    public void SetSEVolume(float volume)
    {
        seVolume = Mathf.Clamp01(volume);
        // Unlike SetBGMVolume, no audio source is touched here: the new value reaches playback
        // only through SEVolume.
        PlayerPrefs.SetFloat(SeVolumeKey, seVolume);
    }

    public void SetSeStatus(bool on)
    {
        seOn = on;
        // Written as 1 or 0 to match how Awake reads the key.
        PlayerPrefs.SetInt(SeOnKey, on ? 1 : 0);
    }

    #endregion
}
