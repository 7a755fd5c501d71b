using UnityEngine;

/// <summary>
/// Host of a bag page's tabs: contents[i] is the tab opened by btnTabs[i]. Contents past the last
/// tab button (a craft page) are opened from code only, and the tab buttons hide while one is open.
/// </summary>
public class InventoryExtendBase : MonoBehaviour
{
    [SerializeField] protected ButtonBase[] btnTabs;
    [SerializeField] protected bool useTestMode;

    protected RectTransform[] contents;

    private int currentIndex;

    public virtual void Awake()
    {
        AssignVariable();
        AssignEventToButton();
    }

    public virtual void AssignVariable()
    {
    }

    public virtual void AssignEventToButton()
    {
        for (int i = 0; i < btnTabs.Length; i++)
        {
            int index = i;
            btnTabs[i].onClick.AddListener(() => OnTheBtnTabSelected(index));
        }
    }

    public void OnTheBtnTabSelected(int index)
    {
        currentIndex = index;
        for (int i = 0; i < contents.Length; i++)
        {
            contents[i].gameObject.SetActive(i == index);
        }

        bool hasTab = index < btnTabs.Length;
        for (int i = 0; i < btnTabs.Length; i++)
        {
            btnTabs[i].gameObject.SetActive(hasTab);
            // The open tab's button is switched off, which is how it shows as selected.
            btnTabs[i].interactable = i != index;
        }
    }

    /// <summary>
    /// Opens the tab that was open last; coming back from a content that has no tab, the first tab.
    /// </summary>
    public void OnOpenCurrentContent()
    {
        OnTheBtnTabSelected(currentIndex < btnTabs.Length ? currentIndex : 0);
    }
}
