/*
 * Runs a loading curtain. LoadingIn shows the canvas with the current character running over a
 * scrolling ground, fades the black top out and runs the caller's action. 1.6s later LoadingOut
 * fades back to black, and Hide turns the canvas off and sets the character to its idle animation.
 * The camera transition exits on LoadingIn and enters once the fade back completes. While
 * _showLoading is set, three ground tiles scroll left and leapfrog each other to make an endless
 * strip.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanvasLoading : MonoBehaviour {
    [SerializeField] private Text _txtLoading;
    [SerializeField] private Image _imgBlackTop;
    [SerializeField] private RectTransform _imgGroundCenter;
    [SerializeField] private RectTransform _imgGroundLeft;
    [SerializeField] private RectTransform _imgGroundRight;
    [SerializeField] private float _groundSpeed;
    [SerializeField] private bool _showLoading;

    
    [Header("Skins")]
    [SerializeField] Transform _character;
    [SerializeField] SkeletonGraphic _e2Anim;
    [SerializeField] SkeletonGraphic _e4Anim;
    [SerializeField] SkeletonGraphic _e9Anim;

    [System.Serializable]
    public enum LoadingNext {
        GamePlay,
        Home,
        OtherUI
    }

    public LoadingNext nextUI;

    /// <summary>
    /// Which tile is watched for leaving the left edge next: 0 the center tile, 1 the right tile, 2
    /// the left tile.
    /// </summary>
    int groundIndex = 0;

    public static CanvasLoading Instance;

    protected virtual void Awake() {
        // Only the first instance to wake becomes Instance; later ones keep running but are not
        // reachable through it.
        if (Instance==null) {
            Instance = this;
        }
    }

    void Update() {
        if (!_showLoading) return;

        _imgGroundCenter.Translate(Vector2.left * Time.deltaTime * _groundSpeed);
        _imgGroundLeft.Translate(Vector2.left * Time.deltaTime * _groundSpeed);
        _imgGroundRight.Translate(Vector2.left * Time.deltaTime * _groundSpeed);

        // Tiles are 614 apart. When the watched tile's x reaches -307, the trailing tile moves 614
        // to the right of the lead one. From Reset's layout (center 0, left -614, right 614), when
        // center hits -307 the right tile sits at 307, and the left tile, now at -921, jumps to
        // 921.
        if (groundIndex == 0) {
            if (_imgGroundCenter.anchoredPosition.x <= -307f) {
                groundIndex = 1;
                _imgGroundLeft.anchoredPosition = new Vector2(_imgGroundRight.anchoredPosition.x + 614f, _imgGroundCenter.anchoredPosition.y);
                return;
            }
        }

        if (groundIndex == 1) {
            if (_imgGroundRight.anchoredPosition.x <= -307f) {
                groundIndex = 2;
                _imgGroundCenter.anchoredPosition = new Vector2(_imgGroundLeft.anchoredPosition.x + 614f, _imgGroundCenter.anchoredPosition.y);
                return;
            }
        }

        if (groundIndex == 2) {
            if (_imgGroundLeft.anchoredPosition.x <= -307f) {
                groundIndex = 0;
                _imgGroundRight.anchoredPosition = new Vector2(_imgGroundCenter.anchoredPosition.x + 614f, _imgGroundCenter.anchoredPosition.y);
            }
        }
    }

    void Reset() {
        _showLoading = false;

        // Lays the three tiles out 614 apart, the spacing that Update's leapfrog step assumes.
        _imgGroundCenter.anchoredPosition = new Vector2(0f, -214f);
        _imgGroundLeft.anchoredPosition = new Vector2(-614f, -214f);
        _imgGroundRight.anchoredPosition = new Vector2(614f, -214f);
    }

    void LoadCharacter() {
        GameObject go = Global.Instance.PrefabCache.GetCharacterUI(PrefData.CurrentCharacter, 
            DataManager.instance.GetCharacter(PrefData.CurrentCharacter).CurrentSkinId);
        if (go == null) {
            Utilities.Log("Go = null!");
            return;
        }

        _character.ClearChilds();
        GameObject characterGo = go.Spawn(_character, Vector3.zero);
        // A negative x scale mirrors the character horizontally.
        characterGo.transform.localScale = new Vector3(-1,1,1);
        SkeletonGraphic skeleton = characterGo.GetComponent<SkeletonGraphic>();
        skeleton.AnimationState.SetAnimation(0, "Run_00", true);
    }

    /// <summary>
    /// Marks the UI as busy until Hide. action runs right after the fade starts, and the curtain
    /// lifts 1.6s later.
    /// </summary>
    public void LoadingIn(System.Action action = null) {
        GameManager.Instance.IsUIBusy = true;
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionExit();

        gameObject.SetActive(true);
        LoadCharacter();

        StartCoroutine(OnLoadingIn(action));
    }
    IEnumerator OnLoadingIn(System.Action action) {
        Reset();
        _showLoading = true;

        _imgBlackTop.DOFade(0f, 0.3f).SetEase(Ease.OutBack);

        if (action != null) action.Invoke();

        yield return new WaitForSeconds(1.6f);

        LoadingOut();
    }

    public void LoadingOut() {
        _imgBlackTop.DOFade(1f, 0.3f).SetEase(Ease.OutBack).OnComplete(() => {
            Hide();

            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionEnter();
        });
    }

    public void Hide() {
        GameManager.Instance.IsUIBusy = false;

        // Relies on the character spawned by LoadCharacter sitting at child 0 of _character.
        SkeletonGraphic skeleton = _character.transform.GetChild(0).GetComponent<SkeletonGraphic>();
        skeleton.AnimationState.SetAnimation(0, "Idle_000", true);

        gameObject.SetActive(false);
    }
}
