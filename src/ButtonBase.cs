using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's button: a Button with a label (a legacy Text or a TextMesh Pro text), an enabled /
/// greyed-out state and a notification badge.
/// </summary>
public class ButtonBase : Button
{
    public enum TitleType
    {
        Text,
        TMP
    }

    [SerializeField] private Text txtTitle;
    [SerializeField] private TMP_Text tmpTitle;
    [SerializeField] private GameObject notification;
    [SerializeField] private TMP_Text txtNotification;
    [SerializeField] private Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    private Color imageColor = Color.white;

    private Image ButtonImage
    {
        get
        {
            Image image = targetGraphic as Image;
            if (image == null)
            {
                image = GetComponent<Image>();
                if (image == null)
                {
                    image = gameObject.AddComponent<Image>();
                }
                targetGraphic = image;
            }
            return image;
        }
    }

    public void SetTitle(string title, TitleType type)
    {
        if (type == TitleType.Text)
        {
            if (txtTitle == null)
            {
                txtTitle = FindLabel<Text, Text>();
            }
            txtTitle.text = title;
        }
        else
        {
            if (tmpTitle == null)
            {
                tmpTitle = FindLabel<TMP_Text, TextMeshProUGUI>();
            }
            tmpTitle.text = title;
        }
    }

    /// <summary>Enables the button, or disables it and greys it out.</summary>
    public void SetState(bool active)
    {
        interactable = active;
        ButtonImage.color = active ? imageColor : disabledColor;
    }

    /// <summary>Shows or hides the badge; its text is shown when not empty.</summary>
    public void SetNotification(bool show, string text)
    {
        if (notification != null)
        {
            notification.SetActive(show);
        }
        if (txtNotification != null)
        {
            txtNotification.text = text;
            txtNotification.gameObject.SetActive(show && !string.IsNullOrEmpty(text));
        }
    }

    public void SetSprite(Sprite sprite)
    {
        ButtonImage.sprite = sprite;
    }

    public void SetImageColor(Color color)
    {
        imageColor = color;
        ButtonImage.color = color;
    }

    /// <summary>The label child of type T (not the badge's text); a TLabel is added when the button has none.</summary>
    private T FindLabel<T, TLabel>() where T : Graphic where TLabel : T
    {
        foreach (T label in GetComponentsInChildren<T>(true))
        {
            if (label != txtNotification && (notification == null || !label.transform.IsChildOf(notification.transform)))
            {
                return label;
            }
        }
        GameObject child = new GameObject("Title");
        child.transform.SetParent(transform, false);
        return child.AddComponent<TLabel>();
    }
}
