/*
 * Singleton HUD that opens the end-of-game frames (mini result, pause, win, game over, revive and
 * resume) and the in-game panel, all through the base HUD's Show. Only the first instance to wake
 * sets Instance.
 */
using Sydelio.Common;
using System;
using UnityEngine;

public class MenuEndGame : HUD
{
    [Header("Panel")]
    [SerializeField] MiniResultPanel MiniResultPanel;

    [SerializeField] public IngamePanel IngamePanel;
    [SerializeField] public GameWinPanel GameWinPanel;
    [SerializeField] GameOverPanel GameOverPanel;
    [SerializeField] GameRevivePanel GameRevivePanel;
    [SerializeField] GamePausePanel GamePausePanel;
    [SerializeField] GameResumePanel GameResumePanel;

    public static MenuEndGame Instance { get; private set; }

    protected override void OnAwake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void ShowPausePanel()
    {
        // Pause is the only frame here that passes false as the third Show argument.
        Show(GamePausePanel, null, false, true, true);
    }

    public void ShowMiniResultPanel(MiniResultPanel.ShowType showType)
    {
        Show(MiniResultPanel, showType, true, true, true);
    }

    /// <summary>
    /// Hides every other frame first and turns the background off.
    /// </summary>
    public void ShowIngamePanel()
    {
        HideAll();
        Show(IngamePanel, null, true, true, true);
        ShowBackground(false);
    }

    public void ShowGameOverPanel()
    {
        Show(GameOverPanel, null, true, true, true);
    }

    public void ShowGameWinPanel()
    {
        Show(GameWinPanel, null, true, true, true);
    }

    public void ShowGameRevivePanel()
    {
        Show(GameRevivePanel, null, true, true, true);
    }

    public void ShowGameResumePanel(Action callback = null)
    {
        // The callback is passed as the resume frame's show data.
        Show(GameResumePanel, callback, true, true, true);
    }
}
