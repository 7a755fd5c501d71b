using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// GameObject, Image and AudioSource helpers.
/// </summary>
public static class GameObjectExtensions
{
    public static bool CompareLayer(this GameObject go, string layerName)
    {
        return go.layer == LayerMask.NameToLayer(layerName);
    }

    /// <summary>Shows the sprite at its native size.</summary>
    public static void SetImage(this Image image, Sprite sprite)
    {
        image.sprite = sprite;
        image.SetNativeSize();
    }

    /// <summary>Plays a sound effect through this source, as the sound settings allow.</summary>
    public static void PlaySE(this AudioSource source, AudioClip clip)
    {
        if (source == null || clip == null)
        {
            return;
        }
        float volume = SoundManager.instance != null ? SoundManager.instance.SEVolume : 1f;
        if (volume > 0f)
        {
            source.PlayOneShot(clip, volume);
        }
    }
}
