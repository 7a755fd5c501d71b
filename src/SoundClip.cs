using System;
using UnityEngine;

/// <summary>
/// A sound effect with the volume it is played at.
/// </summary>
[Serializable]
public class SoundClip
{
    public AudioClip Clip;
    public float Volume = 1f;
}
