using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class GameManager : UnityEngine.MonoBehaviour
{
    public static GameManager Instance { get; set; }
    public GameMode gameMode;
    public GameState gameState;
    public bool IsUIBusy;
    public LayerMask _groundMask;
    public LayerMask _characterMask;
    public Camera MainCamera;
    public Transform TextEffectAreaTran;
    public Transform DropItemsTran;
    public ButtonController ButtonController;
    public int CurrentZone;
    public int CurrentLevel;

    private void Awake()
    {
        Instance = this;
    }

    public void ShakeCamera(int level = 0) { }
    public string GetCurrentLevelName() { return default; }
    public void GoHome(bool showPrebattle) { }
    public void SetCameraGray(bool gray) { }
    public void Revive(int hpPercent, bool withEffect) { }
    public void Pause() { }
    public void SaveDataIngame() { }
    public void GoToStoryModeGamePlay() { }
    public void GoToSpecialModeGamePlay(int zone) { }
    public void GoToMiniModeGamePlay() { }
    public void GoTutorialGamePlay() { }
}
