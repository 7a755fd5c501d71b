/*
 * Keeps a child icon hidden until Show is called, turns it clockwise every frame while it is
 * visible, and on Show moves itself to the last sibling so uGUI draws it above the other UI under
 * the same parent.
 */
using UnityEngine;

/// <summary>
/// A spinning "busy" icon over the UI while the game waits for the server.
/// </summary>
public class LoadingIcon : MonoBehaviour
{
    public static LoadingIcon Instance { get; private set; }

    [SerializeField] private GameObject icon;
    [SerializeField] private float degreesPerSecond = 360f;

    private void Awake()
    {
        // The first instance keeps the static slot; a later one still hides its icon but is not
        // reachable through Instance.
        if (Instance == null)
        {
            Instance = this;
        }
        icon.SetActive(false);
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    private void Update()
    {
        if (icon.activeSelf)
        {
            // Unscaled time keeps it spinning while Time.timeScale is 0. The default of 360 makes
            // one clockwise turn per second.
            icon.transform.Rotate(Vector3.forward, -degreesPerSecond * Time.unscaledDeltaTime);
        }
    }

    public void Show()
    {
        icon.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Hide()
    {
        icon.SetActive(false);
    }
}
