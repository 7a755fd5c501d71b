using UnityEngine;

/// <summary>
/// Image helpers.
/// </summary>
public static class ImageTool
{
    /// <summary>
    /// The sprite's pivot as a fraction of its size (0..1 each way), ready for RectTransform.pivot:
    /// the sprite's bounds are centred on its pivot's opposite.
    /// </summary>
    public static Vector2 GetPivot(Sprite sprite)
    {
        Bounds bounds = sprite.bounds;
        float x = bounds.size.x != 0 ? 0.5f - bounds.center.x / bounds.size.x : 0.5f;
        float y = bounds.size.y != 0 ? 0.5f - bounds.center.y / bounds.size.y : 0.5f;
        return new Vector2(x, y);
    }
}
