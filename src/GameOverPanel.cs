/*
 * Game over screen. Show may trigger an interstitial, switches the game state, saves, grays the
 * camera and slides the top and bottom parts to y = 0, freezing time when the slide ends. Hide
 * undoes the freeze, the tweens and the gray camera. Both buttons hide the panel before asking
 * GameManager to go home, where true means replay.
 */
using DG.Tweening;
using Sydelio.Common;
using UnityEngine;

public class GameOverPanel : MonoFrame
{
    [SerializeField]
    private ButtonBase btnReplay;
    [SerializeField]
    private ButtonBase btnHome;
    [SerializeField] 
    private RectTransform _topTransf;
    [SerializeField] 
    private RectTransform _botTransf;
    
    protected override void Start()
    {
        ResetDefaultPosition();
        
        btnReplay.onClick.AddListener(OnButtonReplayClicked);
        btnHome.onClick.AddListener(OnButtonHomeClicked);
    }

    public void ResetDefaultPosition()
    {
        // With duration 0 the parts jump straight to their start offsets, 180 for the top and -180
        // for the bottom. Show slides both from there to 0.
        _topTransf.DOAnchorPosY(180, 0);
        _botTransf.DOAnchorPosY(-180, 0);
    }
    
    public override void Show(object arrayData = null, bool animate = true)
    {
        base.Show(arrayData, animate);
        
        if (!PrefData.NoAds)
        {
            // The interstitial is skipped for players who have the no-ads flag.
            Ads.ShowInterstitialWithPercent(RemoteData.Instance.AdsFinishStoryPercent);
        }

        Global.Instance.SetGameState(GameState.GameOver);

        GameManager.Instance.SaveDataIngame();
        GameManager.Instance.ButtonController.Hide();
        GameManager.Instance.SetCameraGray(true);
        
        _topTransf.DOAnchorPosY(0, 0.5f);
        // Both tweens take 0.5 seconds, but only the bottom tween's completion sets the time scale
        // to 0.
        _botTransf.DOAnchorPosY(0, 0.5f).OnComplete(() => { Time.timeScale = 0F;
        });
        // Replay is hidden in SpecialMode, so that mode only offers Home.
        btnReplay.gameObject.SetActive(Global.Instance.GameMode != GameMode.SpecialMode);
        Events.LevelGameOver(GameManager.Instance.GetCurrentLevelName(), "zone");
    }

    public override void Hide(bool animate = true)
    {
        // Time is restored before leaving, and a slide-in still running is stopped so that its end
        // cannot freeze the home or replay scene.
        _topTransf.DOKill();
        _botTransf.DOKill();
        Time.timeScale = 1f;
        ResetDefaultPosition();
        GameManager.Instance.SetCameraGray(false);
        base.Hide();
    }

    public override void Back(bool animate = true)
    {
        OnButtonHomeClicked();
    }

    #region Button listener

    public void OnButtonHomeClicked()
    {
        // Hide runs first so that Time.timeScale is back to 1 before GoHome.
        Hide();
        GameManager.Instance.GoHome(false);
    }

    public void OnButtonReplayClicked()
    {
        Hide();
        GameManager.Instance.GoHome(true);
    }

    #endregion
}
