/*
 * Serves as both the mini-mode result screen and its pause screen. Show picks the layout from a
 * ShowType payload, with null treated as complete. Results set the complete or time-up title, may
 * play an interstitial and count toward a rate prompt; pause shows resume, replay and home. Both
 * freeze the game a quarter second after opening, and leaving through home or replay restores time
 * scale. While resume is visible, home and replay ask for confirmation first.
 */
using Sydelio.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MiniResultPanel : MonoFrame
{
    [SerializeField] Image imgTitle;
    [SerializeField] GameObject horizontalLayout;   //parent 2 button

    [SerializeField] ButtonBase btnReplay;
    [SerializeField] ButtonBase btnHome;
    [SerializeField] ButtonBase btnResume;
    [SerializeField] ButtonBase btnQuit;
    [SerializeField] Sprite completeSprite;
    [SerializeField] Sprite timeupSprite;
    [SerializeField] Sprite pauseSprite;

    public enum ShowType { Complete, UnComplete, Pause }
    /// <summary>
    /// Counts results shown by this instance; at five it opens the rate popup, if rating is not yet
    /// done, and starts over.
    /// </summary>
    int countWin = 0;

    protected override void Start()
    {
        base.Start();
        btnReplay.onClick.AddListener(OnButtonReplayClicked);
        btnHome.onClick.AddListener(OnButtonHomeClicked);
        btnResume.onClick.AddListener(OnButtonResumeClicked);
        btnQuit.onClick.AddListener(OnButtonHomeClicked);
    }

    public override void Show(object arrayData = null, bool animated = false)
    {
        base.Show(arrayData, animated);

        if (arrayData == null)
        {
            Show(true);
            return;
        }

        var showType = (ShowType)arrayData;
        if (showType == ShowType.Pause)
        {
            ShowPause();
        }
        else
        {
            Show(showType == ShowType.Complete);
        }
    }

    public void Show(bool complete)
    {
        if (!PrefData.NoAds)
        {
            Ads.ShowInterstitialWithPercent(RemoteData.Instance.AdsFinishStoryPercent, string.Empty, null, 0.5);
        }

        btnResume.gameObject.SetActive(false);
        horizontalLayout.SetActive(true);
        imgTitle.gameObject.SetActive(true);
        GameManager.Instance.ButtonController.HideControls();
        imgTitle.sprite = complete ? completeSprite : timeupSprite;
        imgTitle.SetNativeSize();
        gameObject.SetActive(true);
        // DoStop sets time scale to 0 after 0.25 seconds of scaled time, so the game keeps running
        // briefly after the panel appears.
        Invoke(nameof(DoStop), 0.25f);
        countWin++;

        // Five results with the rating already done leave the counter above five, so it stays
        // untouched by this check.
        if (countWin >= 5 && !PrefData.RatePopupDone)
        {
            Popup.Instance.ShowPopup<RatePopup>(Global.Instance.PrefabCache.RatePopup);
            countWin = 0;
        }
    }

    public void ShowPause()
    {
        horizontalLayout.SetActive(true);
        imgTitle.gameObject.SetActive(true);
        imgTitle.sprite = pauseSprite;
        imgTitle.SetNativeSize();
        gameObject.SetActive(true);
        ShowButton(GameManager.Instance.gameMode);
        Invoke(nameof(DoStop), 0.25f);
    }

    private void HideAllButton()
    {
        btnReplay.gameObject.SetActive(false);
        btnHome.gameObject.SetActive(false);
        btnResume.gameObject.SetActive(false);
        btnQuit.gameObject.SetActive(false);
    }

    private void ShowButton(GameMode mode)
    {
        // Pause always shows resume, replay and home, and leaves quit hidden.
        HideAllButton();
        btnResume.gameObject.SetActive(true);
        btnReplay.gameObject.SetActive(true);
        btnHome.gameObject.SetActive(true);
    }

    public override void Back(bool animate = true)
    {
        // The back key resumes while pausing; otherwise it goes home, with the same confirmation
        // rule as the home button.
        if (Global.Instance.GameState == GameState.Pausing)
        {
            OnButtonResumeClicked();
        }
        else
        {
            OnButtonHomeClicked();
        }
    }

    private void OnButtonReplayClicked()
    {
        // A visible resume button means the game is only paused, so leaving asks for confirmation.
        if (btnResume.IsActive())
        {
            Popup.Instance.ShowConfirmPopup(() => { Replay(); }, null, "Are you sure?", string.Empty, true, "Yes", "No");
        }
        else
        {
            Replay();
        }
    }

    private void OnButtonHomeClicked()
    {
        if (btnResume.IsActive())
        {
            Popup.Instance.ShowConfirmPopup(() => { GoHome(); }, null, "Are you sure?", string.Empty, true, "Yes", "No");
        }
        else
        {
            GoHome();
        }
    }

    private void ShowTimer()
    {
        MenuEndGame.Instance.IngamePanel.CountDownTimer.gameObject.SetActive(true);
    }

    private void GoHome(bool showPrebattle = false)
    {
        // Restores time scale first, since DoStop froze it, and hides the mini-mode timer.
        Time.timeScale = 1;
        MenuEndGame.Instance.IngamePanel.CountDownTimer.gameObject.SetActive(false);
        GameManager.Instance.GoHome(showPrebattle);
        Hide();
    }

    private void Replay()
    {
        // Replay goes home with showPrebattle set rather than restarting in place.
        GoHome(true);
    }

    private void OnButtonResumeClicked()
    {
        // Hides this panel's title and buttons without restoring time scale here; the resume
        // panel's callback logs the gameplay screen.
        horizontalLayout.SetActive(false);
        imgTitle.gameObject.SetActive(false);
        MenuEndGame.Instance.ShowGameResumePanel(() => { Events.LogOpenScreen(Events.Screen.GamePlay); });
    }

    private void DoStop()
    {
        Time.timeScale = 0;
    }
}
