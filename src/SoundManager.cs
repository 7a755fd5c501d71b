using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class SoundManager : UnityEngine.MonoBehaviour
{
    public static SoundManager instance;
    public AudioClip ChestIngameAC;
    public AudioClip BarrelIngameAC;
    public SoundClip craftSuccess;
    public void PlaySE(AudioClip clip) { }
    public AudioClip GetRandomHit() { return default; }
    public void StopIngameBgm() { }
    public void PlayLobbyBgm() { }
    public void SetBGMVolume(float volume) { }
    public void SetSEVolume(float volume) { }
    public void SetSeStatus(bool on) { }
}
