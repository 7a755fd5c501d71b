/*
 * Singleton HUD for the in-game frames, like MenuEndGame but without the mini result panel. Its
 * ShowIngamePanel does not hide other frames first, and its pause panel passes true like the other
 * frames. Only the first instance to wake sets Instance; later ones leave it unchanged.
 */
using Sydelio.Common;
using System;
using UnityEngine;

public class MenuInGame : HUD
{
    [Header("Panel")]
    [SerializeField] public IngamePanel IngamePanel;
    [SerializeField] public GameWinPanel GameWinPanel;
    [SerializeField] GameOverPanel GameOverPanel;
    [SerializeField] GameRevivePanel GameRevivePanel;
    [SerializeField] GamePausePanel GamePausePanel;
    [SerializeField] GameResumePanel GameResumePanel;

    public static MenuInGame Instance { get; private set; }

    protected override void OnAwake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void ShowPausePanel()
    {
        Show(GamePausePanel, null, true, true, true);
    }

    public void ShowIngamePanel()
    {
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
        Show(GameResumePanel, callback, true, true, true);
    }
}
