using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;

/// <summary>
/// Path tab of the sword bag: every sword along the zones of the map, in the order the zones come,
/// with how far the player is with it.
/// </summary>
public class InventoryPathContent : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI txtPath;

    private void OnEnable()
    {
        StringBuilder path = new StringBuilder();
        foreach (WeaponInfor weapon in DataManager.instance.UserWeaponData.Datas.OrderBy(w => w.UnlockZone))
        {
            path.AppendFormat("ZONE {0}: {1} - {2}", weapon.UnlockZone, weapon.Name, State(weapon));
            path.AppendLine();
        }
        txtPath.text = path.ToString().TrimEnd();
    }

    private static string State(WeaponInfor weapon)
    {
        if (weapon.IsOwn)
        {
            return "LV." + (weapon.currentLevel + 1);
        }
        if (!weapon.Opened || weapon.UnlockType == WeaponUnlockType.ComingSoon)
        {
            return "COMING SOON";
        }
        if (PrefData.HasWeaponCrafting(weapon.n_Id))
        {
            return "CRAFTING";
        }
        return weapon.CheckCraftable() ? "READY TO CRAFT" : "NOT CRAFTED";
    }
}
