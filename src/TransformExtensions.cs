using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Transform and RectTransform helpers.
/// </summary>
public static class TransformExtensions
{
    private class Size
    {
        public Vector2 Value;
    }

    // The size a RectTransform had before SetSizeByPercent first changed it.
    private static readonly ConditionalWeakTable<RectTransform, Size> originalSizes = new ConditionalWeakTable<RectTransform, Size>();

    public static RectTransform rectTransform(this Component c)
    {
        return c.transform as RectTransform;
    }

    /// <summary>Removes every child: a spawned one goes back to its pool, any other is destroyed.</summary>
    public static void ClearChilds(this Transform t)
    {
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            GameObject child = t.GetChild(i).gameObject;
            if (ObjectPoolExtensions.IsPooled(child))
            {
                child.Recycle();
            }
            else
            {
                // Out of the hierarchy at once, so that children added next are counted from 0.
                child.SetActive(false);
                child.transform.SetParent(null, false);
                Object.Destroy(child);
            }
        }
    }

    /// <summary>Stretches over the whole parent: anchors at its corners, no offsets.</summary>
    public static void SetFullStretchOffset(this RectTransform rt)
    {
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;
    }

    /// <summary>The "stretch both ways" anchor preset with its pivot and position: centred pivot, fills the parent.</summary>
    public static void SetFullStretchAnchorPreset(this RectTransform rt)
    {
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.pivot = new Vector2(0.5f, 0.5f);
        rt.sizeDelta = Vector2.zero;
        rt.anchoredPosition = Vector2.zero;
    }

    /// <summary>Sizes the rectangle to a percent of its original size (repeated calls do not compound).</summary>
    public static void SetSizeByPercent(this RectTransform rt, float percent)
    {
        Size original = originalSizes.GetValue(rt, r => new Size { Value = r.sizeDelta });
        rt.sizeDelta = original.Value * (percent / 100f);
    }
}
