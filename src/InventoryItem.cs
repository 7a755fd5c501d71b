using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of a bag cell: the item's icon, and a dark mask over it while the item is not owned.
/// </summary>
public class InventoryItem<T> : MonoBehaviour
{
    [SerializeField] protected Image mainIcon;
    [SerializeField] protected Image blackMaskIcon;
}
