/*
 * Keeps the player's material counts in one list, which is re-sorted by material type after each
 * add. Adds merge into the entry with the same Id, and decreases run through one private helper
 * that drops entries reaching zero. Save writes the whole object as JSON both to preferences and
 * to a local file.
 */
using System.Collections.Generic;
using System.Linq;
using Sydelio.Common;
using UnityEngine;

/// <summary>
/// Player inventory of crafting materials, one entry per Id once merged. Every add and decrease
/// saves the whole list and, except RemoveItem, raises OnMaterialChange.
/// </summary>
public class OwnedMaterialData
{
    /// <summary>
    /// Public so that JsonUtility includes it in Save's output. SortByType replaces this list with
    /// a new one, so references taken earlier stop following it.
    /// </summary>
    public List<MaterialInfor> items = new List<MaterialInfor>();

    public OwnedMaterialData()
    {
    }

    /// <summary>
    /// An existing entry gains exactly 1 whatever item.Count is, while a new Id stores the passed
    /// instance itself with its own Count.
    /// </summary>
    public void AddItem(MaterialInfor item)
    {
        MaterialInfor exist = items.Find(i => i.Id == item.Id);
        if (exist != null)
        {
            exist.Count += 1;
        }
        else
        {
            items.Add(item);
        }

        SortByType();
        Save();
        EventDispatcher.Dispatch(EventKey.OnMaterialChange);
    }

    /// <summary>
    /// A new Id is stored as item.CloneWithCount(amount) rather than as item. An existing entry
    /// gains amount, so 3 plus 2 gives 5.
    /// </summary>
    public void AddItem(MaterialInfor item, int amount)
    {
        MaterialInfor exist = items.Find(i => i.Id == item.Id);
        if (exist != null)
        {
            exist.Count += amount;
        }
        else
        {
            items.Add(item.CloneWithCount(amount));
        }

        SortByType();
        Save();
        EventDispatcher.Dispatch(EventKey.OnMaterialChange);
    }

    /// <summary>
    /// When the Id is absent, the material is looked up in DataManager's base data. If that lookup
    /// returns null, nothing is added, but the list is still sorted and saved, and the change event
    /// is still raised.
    /// </summary>
    public void AddItem(string id, int count)
    {
        MaterialInfor exist = items.Find(i => i.Id == id);
        if (exist != null)
        {
            exist.Count += count;
        }
        else
        {
            Utilities.Log(id + " is not exist");
            var data = DataManager.instance.MaterialBaseData.GetItem(id);
            if (data != null)
            {
                items.Add(data.CloneWithCount(count));
            }
        }

        SortByType();
        Save();
        EventDispatcher.Dispatch(EventKey.OnMaterialChange);
    }

    /// <summary>
    /// Null or empty input returns before any save or event. Items merge by Id even within the
    /// list: two new entries A with 2 and A with 3 become the first instance, now holding 5.
    /// </summary>
    public void AddItems(List<MaterialInfor> list)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }

        foreach (var item in list)
        {
            MaterialInfor exist = items.Find(i => i.Id == item.Id);
            if (exist != null)
            {
                exist.Count += item.Count;
            }
            else
            {
                items.Add(item);
            }
        }

        SortByType();
        Save();
        EventDispatcher.Dispatch(EventKey.OnMaterialChange);
    }

    public void RemoveItem(MaterialInfor item)
    {
        items.Remove(item);
    }

    public MaterialInfor GetItem(string id)
    {
        return items.Find(i => i.Id == id);
    }

    public List<MaterialInfor> GetItems(string id)
    {
        return items.FindAll(i => i.Id == id);
    }

    public int GetNoOfItem(string id)
    {
        var item = items.Find(i => i.Id == id);
        return item != null ? item.Count : 0;
    }

    /// <summary>
    /// Drops entries whose Count is 0 without saving or raising OnMaterialChange.
    /// </summary>
    public void ClearMaterial()
    {
        items.RemoveAll(m => m.Count == 0);
    }

    public void SortById()
    {
        items.Sort(
            delegate(MaterialInfor first, MaterialInfor second)
            {
                return string.CompareOrdinal(first.Id, second.Id);
            }
        );
    }

    /// <summary>
    /// OrderBy is a stable sort, so materials of the same type keep their previous relative order.
    /// </summary>
    public void SortByType()
    {
        items = items.OrderBy(x => x.MatType).ToList();
    }

    public void SortByName()
    {
        items.Sort(
            delegate(MaterialInfor first, MaterialInfor second)
            {
                return string.CompareOrdinal(first.Name, second.Name);
            }
        );
    }

    /// <summary>
    /// Subtracts only when the entry exists and holds at least amount. Five minus 5 leaves 0, and
    /// the entry is removed; 3 with amount 5 is logged and left unchanged. Raises OnMaterialChange
    /// on success but never saves, so its public callers do that.
    /// </summary>
    private void decreaseAmountById(string id, int amount)
    {
        MaterialInfor find = items.Find(m => m.Id == id);
        if (find != null && find.Count >= amount)
        {
            find.Count -= amount;
            if (find.Count == 0)
            {
                items.Remove(find);
            }

            EventDispatcher.Dispatch(EventKey.OnMaterialChange);
        }
        else
        {
            Utilities.Log("Cannot find " + id + " or amount > then");
        }
    }

    public void DecreaseAmount(string id, int amount)
    {
        decreaseAmountById(id, amount);
        Save();
    }

    public void DecreaseAmount(WeaponInfor weapon, int level = 0)
    {
        DecreaseAmount(weapon.GetMaterialNeed(level));
    }

    /// <summary>
    /// Each of the three slots is handled on its own. A slot whose Id equals string.Empty is
    /// skipped, and a slot that cannot be paid is logged while the others are still taken. One save
    /// follows at the end, but each successful slot raises its own change event.
    /// </summary>
    public void DecreaseAmount(MaterialCraftInfo materialNeed)
    {
        if (materialNeed.FirstMatId != string.Empty)
        {
            decreaseAmountById(materialNeed.FirstMatId, materialNeed.FirstMatQuantity);
        }

        if (materialNeed.SecondMatId != string.Empty)
        {
            decreaseAmountById(materialNeed.SecondMatId, materialNeed.SecondMatQuantity);
        }

        if (materialNeed.ThirdMatId != string.Empty)
        {
            decreaseAmountById(materialNeed.ThirdMatId, materialNeed.ThirdMatQuantity);
        }

        Save();
    }

    public void DecreaseAmount(MaterialInfor info, int amount)
    {
        decreaseAmountById(info.Id, amount);
        Save();
    }

    /// <summary>
    /// Writes the same JSON twice: to PrefData.OwnedMaterials and to the Inventory file under
    /// UserData.
    /// </summary>
    public void Save()
    {
        PrefData.OwnedMaterials = JsonUtility.ToJson(this);

        Utilities.SaveUserDataToLocal(JsonUtility.ToJson(this), "UserData", "Inventory");
    }

    public void ResetToDefault()
    {
        items.Clear();
        items = new List<MaterialInfor>();
        Save();
    }
}
