/*
 * Picks the 2D collider kind to build, edge or polygon.
 */
using UnityEngine;

namespace CreativeSpore.SuperTilemapEditor
{
    public enum e2DColliderType
    {
        EdgeCollider2D,
        PolygonCollider2D,
    }
}
