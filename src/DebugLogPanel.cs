/*
 * Keeps a persistent on-screen log panel. Instance spawns the panel prefab on first use. ShowLog
 * adds a timestamped entry at the top and reveals the canvas, and the close button hides it again.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DebugLogPanel : MonoBehaviour {
    [SerializeField] private Canvas _canvas;
    [SerializeField] private GameObject _txtNotice;
    [SerializeField] private float _timeToHide; 
    [SerializeField] private RectTransform _content;
    [SerializeField] private Scrollbar _scrollBar;
    [SerializeField] private Button _buttonClose;

    private bool _show; 

    private float _currentTime;

    private static DebugLogPanel instance;
    public static DebugLogPanel Instance {
        get {
            if (instance == null) {
                var go =Global.Instance.PrefabCache.DebugLogPanel.Spawn();
                instance = go.GetComponent<DebugLogPanel>();
            }

            return instance;
        }
    }

    // Use this for initialization
    void Awake () {
        if (instance == null) {
            instance = this;
            // Extra copies destroy themselves, so only the first panel survives scene loads.
            DontDestroyOnLoad(this);
        } else DestroyObject(gameObject);
	}

    private void Start() {
        _buttonClose.onClick.AddListener(Hide);
        // Starts hidden unless a ShowLog already came before this first frame; only ShowLog shows the
        // canvas again.
        if (!_show) Hide();
    }

    public void ShowLog(string content) {
        GameObject go = _txtNotice.Spawn(_content);
        go.GetComponent<TMP_Text>().text = Utilities.GetCurrentDateTime("HH:mm:ss") + " " + content;

        go.transform.localScale = Vector3.one;
        // As the first sibling, the newest entry sits at the top of the list.
        go.GetComponent<RectTransform>().SetAsFirstSibling();
        go.SetActive(true);

        _scrollBar.size = 1f;

        _canvas.enabled = true;
        _show = true;
    }

    void Hide() {
        // Only the canvas is disabled; the object and its entries stay for the next ShowLog.
        _canvas.enabled = false;
    }
}
