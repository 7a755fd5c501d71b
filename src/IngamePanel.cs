/*
 * Holds the in-game HUD: the character icon, zone and level labels, and the how-to-play button.
 * Other code drives the boss HP bar, collect counter and countdown timer through the public
 * fields. Each Setup method configures these widgets for one game mode: story, training, tutorial
 * or mini. Back pauses the game only while it is playing.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Sydelio.Common;

public class IngamePanel : MonoFrame
{
    [Header("Character Icon")]
    [SerializeField] private Image characterIconImg;

    [SerializeField] private ButtonBase btnHowToPlay;
    [SerializeField] private TMP_Text txtZone;
    [SerializeField] private TMP_Text txtLevel;
    public BossHPBar BossHPBar;
    public IngameCollectUI CollectUI;
    public CountdownTimer CountDownTimer;

    protected override void Start()
    {
        base.Start();
        btnHowToPlay.onClick.AddListener(OnButtonHowToPlayClick);
    }

    public override void Show(object data = null, bool animated = false)
    {
        base.Show(data, animated);
    }

    public override void Back(bool animate = true)
    {
        if (Global.Instance.GameState == GameState.Playing)
        {
            GameManager.Instance.Pause();
        }
    }

    private void OnButtonHowToPlayClick()
    {
        if (GameManager.Instance.IsUIBusy) return;
    }

    public void UpdateCharacterIcon()
    {
        var chracterInfor = DataManager.instance.GetCharacter(PrefData.CurrentCharacter);
        // Falls back to skin id 1 when the character lookup returns null.
        characterIconImg.sprite = Global.Instance.SpriteCache.GetCharacterIconSprite(PrefData.CurrentCharacter,
            chracterInfor?.CurrentSkinId ?? 1);
    }

    public void SetRenderModeOverlay()
    {
        // Overlay draws the HUD above the scene with no camera; ScreenSpaceCamera renders it
        // through the canvas's assigned camera.
        GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
    }

    public void SetRenderModeSpaceCamera()
    {
        GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
    }

    private void UpdatePauseText(string zone, string level)
    {
        txtZone.text = zone;
        txtLevel.text = level;
    }

    public void SetupTrainingIngameUI()
    {
        UpdatePauseText(string.Empty, string.Empty);
        btnHowToPlay.gameObject.SetActive(false);
    }

    public void SetupTutorialModeUI()
    {
        // Tutorial and mini modes show fixed letters instead of numbers in the zone and level
        // labels.
        UpdatePauseText("T", "U");
        btnHowToPlay.gameObject.SetActive(false);
    }

    public void SetupStoryModeUI(int zone, int level)
    {
        // Story mode hides the timer and sets the collect counter to the DEFEND type, starting at
        // zero.
        CountDownTimer.gameObject.SetActive(false);
        CollectUI.SetupUI(GameMode.StoryMode, MiniModeType.DEFEND);
        CollectUI.SetValue(0);
        btnHowToPlay.gameObject.SetActive(false);
        UpdatePauseText(zone.ToString(), level.ToString());
    }

    public void SetupMiniModeUI()
    {
        // The timer is reset and shown before its duration is set below.
        CountDownTimer.Reset();
        CountDownTimer.gameObject.SetActive(true);
        btnHowToPlay.gameObject.SetActive(true);

        UpdatePauseText("M", "N");

        var mode = Menu.Instance.MinimodePanel.currentMode;
        CollectUI.SetupUI(GameMode.MiniMode, mode);
        CollectUI.SetValue(0);
        // The duration comes from the current season for the mode picked in the mini-mode menu;
        // any other type throws ArgumentOutOfRangeException.
        switch (mode)
        {
            case MiniModeType.DEFEND:
                CountDownTimer.Init(DataManager.instance.CurrentSeason.DefendDuration);
                break;
            case MiniModeType.MATRIX:
                CountDownTimer.Init(DataManager.instance.CurrentSeason.MatrixDuration);
                break;
            case MiniModeType.JUMPQUEST:
                CountDownTimer.Init(DataManager.instance.CurrentSeason.JumpDuration);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
