using UnityEngine;

namespace CreativeSpore.SuperTilemapEditor
{
    /// <summary>
    /// Enum used to know which was the workflow last used by the user when painting colors on the tilemap's tiles
    /// </summary>
    public enum eTileColorPaintMode
    {
        /// <summary>
        /// Tile is zero and is the default paint mode.
        /// </summary>
        Tile,
        Vertex
    }
}
