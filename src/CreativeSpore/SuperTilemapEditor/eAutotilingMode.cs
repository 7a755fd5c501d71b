using UnityEngine;

namespace CreativeSpore.SuperTilemapEditor
{
    [System.Flags]
    public enum eAutotilingMode
    {
        /// <summary>
        /// These are flag bits to be combined with bitwise OR, e.g. Self | Other equals 3.
        /// </summary>
        Self = 1 << 0,          // this tilemap
        Other = 1 << 1,         // other layers
        Group = 1 << 2,         // from same layer group
        EmptyCells = 1 << 3,    // cells not in any layer
        TilemapBounds = 1 << 4  // Consider same tile at tilemap borders
    }
}
