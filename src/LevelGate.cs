using DG.Tweening;
using UnityEngine;

/// <summary>
/// A gate that fades in and out and shows its enter button only while the hero stands at it.
/// </summary>
public class LevelGate : MonoBehaviour {
    public GateType Type;
    
    public LevelGate _nextGate;

    public GameObject GetInsideButton;
    
    private SpriteRenderer _rendeder;
    private Collider2D _collider;

    [SerializeField]
    private Sprite _gate2Sprite;
	// Use this for initialization
	void Awake ()
	{
        _rendeder = GetComponent<SpriteRenderer>();
	    _collider = GetComponent<BoxCollider2D>();

    }
 
    void Start()
    {
        // Finish gates keep their default look and are shown or hidden by activating the whole
        // object.
        if(Type == GateType.Finish)
            return;

        if (GameManager.Instance == null)
            return;

        // Zone 2 story mode swaps the sprite, collider offset and button position together.
        if (PrefData.CurrentZone == 2 && GameManager.Instance.gameMode == GameMode.StoryMode)
        {
            GetComponent<SpriteRenderer>().sprite = _gate2Sprite;
            GetComponent<BoxCollider2D>().offset = new Vector2(0, -1.49f);

            if (GetInsideButton)
            {
                GetInsideButton.transform.localPosition = new Vector3(0, 2.56f);
            }
        }
    }

    RaycastHit2D hit;
	// Update is called once per frame
	void Update ()
	{
	    // GetInsideButton must be assigned on every other gate type, since Update reads it without
	    // a check; as in Start, a scene without a game manager has no hero to look for.
	    if (Type == GateType.Finish || Type == GateType.AutoTranferArea || GameManager.Instance == null)
	        return;

	    // While hidden, the button is forced off and no proximity check runs.
	    if (!_isShowed)
	    {
	        if(GetInsideButton.activeSelf)
	            GetInsideButton.SetActive(false);
            
            return;
	    }

        // A zero-length cast of radius 0.5 works as an overlap test against the character mask.
        if (hit = Physics2D.CircleCast(transform.position, 0.5f, Vector2.zero, 0, GameManager.Instance._characterMask))
        {
            if (!GetInsideButton.activeSelf)
                GetInsideButton.SetActive(true);
        }
        else
        {
            if (GetInsideButton.activeSelf)
                GetInsideButton.SetActive(false);
        }

    }

    private bool _isShowing;
    /// <summary>
    /// Starts true, so a gate works without ever calling Show.
    /// </summary>
    bool _isShowed = true;
    public void Show()
    {
        if (Type == GateType.Finish)
        {
            gameObject.SetActive(true);
            return;
        }
            
        _rendeder.enabled = true;
        // _isShowed turns true only after the one-second fade completes.
        _rendeder.DOFade(1, 1).OnComplete(() =>
        {
            if (GetInsideButton)
                GetInsideButton.SetActive(true);
            _isShowed = true;
        });
    }

    public void Hide()
    {
        if(Type == GateType.Finish)
        {
            gameObject.SetActive(false);
            return;
        }

        _isShowed = false;
        _rendeder.enabled = false;
        // A fade-in still running is stopped, so its end cannot show the button again.
        _rendeder.DOKill();
        // Alpha is set to zero at once, so the next Show fades in from transparent.
        _rendeder.DOFade(0, 0);
        if (GetInsideButton)
            GetInsideButton.SetActive(false);
    }
}
