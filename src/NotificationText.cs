using System;
using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// The on-screen notice: a line of text shown over the UI for a couple of seconds. Each notice is
/// also written to the console as "[notice] text".
/// </summary>
public class NotificationText : MonoBehaviour
{
    public enum NoticeType
    {
        Info,
        Error
    }

    public static NotificationText Instance { get; private set; }

    [SerializeField] private TMP_Text txtNotice;
    [SerializeField] private float showDuration = 2f;
    [SerializeField] private Color infoColor = Color.white;
    [SerializeField] private Color errorColor = new Color(1f, 0.3f, 0.3f, 1f);

    private Coroutine hiding;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        txtNotice.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Show(string text, NoticeType type = NoticeType.Info)
    {
        Console.WriteLine($"[notice] {text}");
        txtNotice.text = text;
        txtNotice.color = type == NoticeType.Error ? errorColor : infoColor;
        txtNotice.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        if (hiding != null)
        {
            StopCoroutine(hiding);
        }
        hiding = StartCoroutine(HideLater());
    }

    // Real time, so a notice shown while the game is paused (timeScale 0) still goes away.
    private IEnumerator HideLater()
    {
        yield return new WaitForSecondsRealtime(showDuration);
        txtNotice.gameObject.SetActive(false);
        hiding = null;
    }
}
