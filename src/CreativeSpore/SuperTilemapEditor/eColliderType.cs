/*
 * Picks no collider, a 2D collider or a 3D collider.
 */
using UnityEngine;

namespace CreativeSpore.SuperTilemapEditor
{
    public enum eColliderType
    {
        None,
        _2D,
        _3D
    }
}
