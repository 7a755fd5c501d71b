using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Horizontal carousel of bag items laid out side by side in this object's rect. Moving the list
/// slides every item, recycling wraps the items that left one end around to the other, and focusing
/// waits for the move to settle before a subclass picks the item in the middle.
/// </summary>
public class ScrollListInventory<T> : MonoBehaviour
{
    [SerializeField] protected GameObject btnInventory;
    [SerializeField] protected GameObject selectCard;
    [SerializeField] protected float spacing;

    protected RectTransform myRect;
    protected List<RectTransform> listBtnInventory;

    protected virtual void Start()
    {
        AssignVariable();
        OnFocusInventoryCenter(0, 0);
    }

    /// <summary>
    /// Removes the spawned items; subclasses spawn the new ones after calling this.
    /// </summary>
    public virtual void LoadItemData()
    {
        if (listBtnInventory == null)
        {
            return;
        }
        // The selection frame may sit inside an item, so it is taken out before the items go.
        selectCard.transform.SetParent(myRect, false);
        selectCard.SetActive(false);
        foreach (RectTransform btn in listBtnInventory)
        {
            Destroy(btn.gameObject);
        }
        listBtnInventory.Clear();
    }

    protected void AssignVariable()
    {
        myRect = (RectTransform)transform;
        selectCard.SetActive(false);
        LoadItemData();
    }

    protected void OnMoveListInventory(float amount, float time)
    {
        foreach (RectTransform btn in listBtnInventory)
        {
            // A move still running is finished first, so the new one starts from where it was going.
            btn.DOKill(true);
            float x = btn.anchoredPosition.x + amount;
            if (time <= 0)
            {
                btn.anchoredPosition = new Vector2(x, btn.anchoredPosition.y);
            }
            else
            {
                btn.DOAnchorPosX(x, time);
            }
        }
    }

    /// <summary>
    /// After time seconds, items that went past the end the list moved towards (direction +1: the
    /// right end, -1: the left end) are put back at the other end, so the list never runs out.
    /// </summary>
    protected void OnRecycleInventory(int direction, float time)
    {
        StartCoroutine(RecycleDelay(direction, time));
    }

    protected void OnFocusInventoryCenter(float time, float timeDelay)
    {
        StartCoroutine(OnFocusInvntoryCenterDelay(time, timeDelay));
    }

    protected virtual IEnumerator OnFocusInvntoryCenterDelay(float time, float timeDelay = 0)
    {
        if (timeDelay > 0)
        {
            yield return Yielder.Get(timeDelay);
        }
    }

    /// <summary>
    /// Scrolls by one item: direction -1 brings the next item to the middle, +1 the previous one.
    /// </summary>
    public void OnChangeInventoryClicked(int direction, float time)
    {
        if (listBtnInventory == null || listBtnInventory.Count == 0)
        {
            return;
        }
        float step = listBtnInventory[0].sizeDelta.x + spacing;
        OnMoveListInventory(direction * step, time);
        OnRecycleInventory(direction, time + 0.01f);
        OnFocusInventoryCenter(0, time + 0.01f);
    }

    private IEnumerator RecycleDelay(int direction, float time)
    {
        if (time > 0)
        {
            yield return Yielder.Get(time);
        }
        if (listBtnInventory.Count == 0)
        {
            yield break;
        }

        float length = listBtnInventory.Count * (listBtnInventory[0].sizeDelta.x + spacing);
        float center = myRect.sizeDelta.x / 2;
        foreach (RectTransform btn in listBtnInventory)
        {
            btn.DOKill(true);
            Vector2 position = btn.anchoredPosition;
            while (direction > 0 && position.x > center + length / 2)
            {
                position.x -= length;
            }
            while (direction < 0 && position.x < center - length / 2)
            {
                position.x += length;
            }
            btn.anchoredPosition = position;
        }
    }
}
