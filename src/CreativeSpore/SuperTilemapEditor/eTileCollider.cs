/*
 * Sets a tile's collider as none, a full cell or a polygon.
 */
using UnityEngine;

namespace CreativeSpore.SuperTilemapEditor
{
    public enum eTileCollider
    {
        None,
        Full,
        Polygon,
    }
}
