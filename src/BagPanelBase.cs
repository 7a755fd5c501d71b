/*
 * A frame that records which inventory page it represents.
 */
using Sydelio.Common;
using UnityEngine;

public class BagPanelBase : MonoFrame
{
    public InventoryPageType InventoryPageType;
}
