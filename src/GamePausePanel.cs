/*
 * Pause screen. Show freezes time, closes an open in-game settings panel and refreshes the mission
 * list for the current zone and level. Resume hands over to MenuEndGame's resume panel, passing a
 * callback that logs the gameplay screen. Home and replay first ask for confirmation through
 * Popup, then close all menus and popups and call GameManager.GoHome, where true means replay. The
 * mission list is rebuilt only when the zone or level has changed since the last Show.
 */
using Sydelio.Common;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class GamePausePanel : MonoFrame
{
    [SerializeField]
    private ButtonBase btnReplay;
    [SerializeField]
    private ButtonBase btnResume;
    [SerializeField]
    private ButtonBase btnHome;
    [SerializeField]
    private ButtonBase btnSetting;
    [SerializeField]
    private SettingPanel settingIngamePanel;
    [Header("Mission list")]
    [SerializeField]
    private RectTransform missionListContainer;
    [SerializeField]
    private GameObject missionItemPrefab;
    [Header("Countdown")]
    [SerializeField]
    private TMP_Text txtCount;

    
    
    private List<MissionItem> misstionItems = new List<MissionItem>();
    private List<SMMission> missions;
    /// <summary>
    /// These are the cache key for the mission list. UpdateMission compares them with PrefData and
    /// rebuilds the list on any difference.
    /// </summary>
    private int currentZone = -1;
    private int currentLevel = -1;

    protected override void Start()
    {
        base.Start();
        btnReplay.onClick.AddListener(ShowReplayConfirm);
        btnResume.onClick.AddListener(Resume);
        btnHome.onClick.AddListener(ShowGoHomeConfirm);
        btnSetting.onClick.AddListener(ShowSetting);
    }
    
    public override void Show(object arrayData = null, bool animate = true)
    {
        base.Show(arrayData, animate);
        // A settings panel left open from the previous pause is closed before the pause screen is
        // shown again.
        if (settingIngamePanel.IsActive)
            settingIngamePanel.Back();
        UpdateMission();
        // Time stays frozen while paused; Resume does not set the time scale itself.
        Time.timeScale = 0f;
        btnReplay.gameObject.SetActive(Global.Instance.GameMode != GameMode.SpecialMode);
    }

    public override void Hide(bool animated = true)
    {
        // The panel always hides without animation, whatever the argument.
        base.Hide(false);   
    }

    public override void Back(bool animate = true)
    {
        // Back closes the settings panel first. Only when settings are already closed does Back
        // resume the game.
        if (settingIngamePanel.IsActive) {
            settingIngamePanel.Back();
        } else {
            Resume();
        }
    }

    public bool IsShowing()
    {
        return gameObject.activeSelf;
    }

    public void Resume()
    {
        MenuEndGame.Instance.ShowGameResumePanel(() =>
        {
            Events.LogOpenScreen(Events.Screen.GamePlay);
        });
    }

    #region Button listener

    private void ShowSetting()
    {
        settingIngamePanel.ShowIngame();
    }

    private void ShowGoHomeConfirm()
    {
        // The No action is null, so choosing No only closes the dialog.
        Popup.Instance.ShowConfirmPopup(GoHome, null, "Are you sure?", "Go Home");
    }

    private void GoHome()
    {
        MenuEndGame.Instance.HideAll();
        Popup.Instance.HideAll();
        GameManager.Instance.GoHome(false);
    }

    private void ShowReplayConfirm()
    {
        Popup.Instance.ShowConfirmPopup(Replay, null, "Are you sure?", "Replay");
    }

    private void Replay()
    {
        MenuEndGame.Instance.HideAll();
        Popup.Instance.HideAll();
        GameManager.Instance.GoHome(true);
    }
    #endregion

    private void UpdateMission()
    {
        // A zone or level change rebuilds every cell. Otherwise the existing cells only refresh
        // their progress.
        if(currentLevel != PrefData.CurrentLevel || currentZone != PrefData.CurrentZone)
        {
            currentZone = PrefData.CurrentZone;
            currentLevel = PrefData.CurrentLevel;
            // Zone and level are 1-based. For example, zone 2, level 3 reads
            // ListMissionData[1].ListLevelMission[2].
            missions = DataManager.instance.MissionData.ListMissionData[PrefData.CurrentZone - 1].ListLevelMission[PrefData.CurrentLevel - 1].ListMission;

            // The container and the item list are both emptied before respawning, so old cells do
            // not remain next to the new ones.
            this.missionListContainer.ClearChilds();
            this.misstionItems.Clear();
            foreach (var info in missions)
            {
                var itemIns = ObjectPoolExtensions.Spawn(missionItemPrefab, missionListContainer);
                itemIns.transform.localScale = Vector3.one;
                var itemMission = itemIns.GetComponent<MissionItem>();
                itemMission.Init(info, false);
                misstionItems.Add(itemMission);
            }
        }
        else
        {
            foreach (var cell in misstionItems)
            {
                cell.UpdateProgression(false);
            }
        }
    }

    /// <summary>
    /// Updates the cells one at a time, 0.3 seconds apart, then waits another 0.5 seconds. With 4
    /// cells it ends after 1.7 seconds of scaled time.
    /// </summary>
    IEnumerator SetUpMissionAnimation()
    {
        foreach (var cell in misstionItems)
        {
            cell.UpdateCurrentState();
            yield return new WaitForSeconds(0.3f);
        }
        yield return new WaitForSeconds(0.5f);
    }
    
}
