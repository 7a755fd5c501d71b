/*
 * A character left info panel that adds nothing to InventoryLeftPanelInfo.
 */
using UnityEngine;

public class CharacterLeftPanelInfo : InventoryLeftPanelInfo
{

}
