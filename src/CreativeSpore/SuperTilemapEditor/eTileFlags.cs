using UnityEngine;

namespace CreativeSpore.SuperTilemapEditor
{
    [System.Flags]
    public enum eTileFlags : int
    {
        None = 0,                       //!< None
        Updated = 1 << 0,               //!< tile was updated, needs to rebuild the tilemesh
        /// <summary>
        /// Bits combine: Rot90 | FlipH is 10, meaning rotated and flipped horizontally.
        /// </summary>
        Rot90 = 1 << 1,                 //!< tile rotated 90
        FlipV = 1 << 2,                 //!< flip vertical
        FlipH = 1 << 3,                 //!< flip horizontal
    }
}
