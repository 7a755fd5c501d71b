/*
 * Offers a timed second chance after a loss, paid with gems or with a rewarded video. Show enters
 * the reviving state, prices the gem option by StaticParam.CountRevive, and starts a countdown
 * that drains both progress images and then opens the game-over panel. Each button path ends in
 * Hide, which stops the countdown, restores normal time scale and refills the bars.
 */
using System.Collections;
using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameRevivePanel : MonoFrame
{
    [SerializeField] private ButtonBase btnVideoAds;
    [SerializeField] private ButtonBase btnGem;
    [SerializeField] private Image imageVideoProgress;
    [SerializeField] private Image imageGemProgress;
    [SerializeField] private TMP_Text txtGemValue;
    [SerializeField] private TMP_Text txtCurrentGemValue;

    protected override void Start()
    {
        base.Start();
        RegisterButtonEvents();
        Reset();
    }

    public override void Show(object arrayData = null, bool aninate = true)
    {
        base.Show(null, false);
        // A bool payload of false only shows the frame, without repricing or restarting the
        // countdown; null or true runs the full setup.
        if (arrayData != null)
        {
            var fullSetup = (bool)arrayData;
            if (!fullSetup) return;
        }

        Global.Instance.SetGameState(GameState.Reviving);
        GameManager.Instance.ButtonController.Hide();
        txtCurrentGemValue.text = $"You have: <sprite=\"text_icon\" name=\"gem\"/>{PrefData.CurrentGem}";
        // The first revive costs ReviveGemCost1 and allows the video; the second costs
        // ReviveGemCost2 and disables it. At two or more neither branch runs, so the buttons and
        // text keep their last settings.
        if (StaticParam.CountRevive == 0)
        {
            txtGemValue.text = $"Revive <sprite=\"text_icon\" name=\"gem\"/>{GameConfig.ReviveGemCost1}";
            btnGem.SetState(PrefData.CurrentGem >= GameConfig.ReviveGemCost1);
            btnVideoAds.SetState(true);
        }
        else if (StaticParam.CountRevive <= 1)
        {
            btnGem.SetState(PrefData.CurrentGem >= GameConfig.ReviveGemCost2);
            btnVideoAds.SetState(false);
            txtGemValue.text = $"Revive <sprite=\"text_icon\" name=\"gem\"/>{GameConfig.ReviveGemCost2}";
        }

        StartCoroutine(IECountdown());
    }

    private IEnumerator IECountdown()
    {
        var seconds = 0f;
        while (seconds < GameConfig.ReviveExpiredTime)
        {
            seconds += Time.deltaTime;
            // Fill falls from 1 to 0: with ReviveExpiredTime 5, after 2 seconds percent is 1 - 0.4
            // = 0.6.
            var percent = 1 - Mathf.Clamp(seconds / GameConfig.ReviveExpiredTime, 0f, 1f);
            imageVideoProgress.fillAmount = percent;
            imageGemProgress.fillAmount = percent;
            yield return null;
        }

        MenuEndGame.Instance.ShowGameOverPanel();
    }

    public override void Hide(bool animate = true)
    {
        StopAllCoroutines();
        Time.timeScale = 1;
        Reset();
        base.Hide(animate);
    }

    public override void Back(bool animate = true)
    {
        MenuEndGame.Instance.ShowGameOverPanel();
    }

    /// <summary>
    /// Wraps the revive count to zero once it reaches two, so a later showing offers the first
    /// price again.
    /// </summary>
    private void Reset()
    {
        if (StaticParam.CountRevive >= 2)
        {
            StaticParam.CountRevive = 0;
        }

        imageVideoProgress.fillAmount = 1f;
        imageGemProgress.fillAmount = 1f;
    }

    private void RegisterButtonEvents()
    {
        btnGem.onClick.AddListener(OnButtonGemClicked);
        btnVideoAds.onClick.AddListener(OnButtonVideoClicked);
    }

    private void OnButtonGemClicked()
    {
        Hide();
        // The price is picked from the revive count before Revive runs, so it matches the price
        // shown.
        PrefData.UpdateGem(-(StaticParam.CountRevive == 0 ? GameConfig.ReviveGemCost1 : GameConfig.ReviveGemCost2), false, true);
        GameManager.Instance.Revive(100, true);
        Events.Log("Revive_Gem");
    }

    private void OnButtonVideoClicked()
    {
        // The countdown stops before the ad so it cannot expire into game over during the video; a
        // failed video leads to game over.
        StopAllCoroutines();
        Ads.ShowRewardVideo("revive", () =>
        {
            Hide();
            GameManager.Instance.Revive(100, true);
        }, () =>
        {
            Hide();
            MenuEndGame.Instance.ShowGameOverPanel();
        });
    }
}
