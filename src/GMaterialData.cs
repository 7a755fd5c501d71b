/*
 * Material table asset that, once LoadData runs, keeps prebuilt filtered views of Datas by grade
 * and by zone, and offers lookups by one id or a list of ids. Each MaterialInfor parses its grade,
 * event and currency from text through its Set methods, and changing Count through the property
 * broadcasts an event. The List properties stay null until LoadData is called, and they must be
 * rebuilt by calling it again after Datas changes.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Sydelio.Common;
using System;

[CreateAssetMenu(fileName = "MaterialData", menuName = "GameData/MaterialData", order = 1)]
public class GMaterialData : ScriptableObject
{
    public List<MaterialInfor> Datas = new List<MaterialInfor>();

    public void LoadData()
    {
        // The Halloween list takes every grade, while the S, A and B lists take only Normal-event
        // items; the zone lists ignore the event type.
        ListTypeHalloween = Datas.FindAll(m => m.EventType == SMEventType.Halloween);
        ListTypeS = Datas.FindAll(m => m.MatType == MaterialType.S && m.EventType == SMEventType.Normal);
        ListTypeA = Datas.FindAll(m => m.MatType == MaterialType.A && m.EventType == SMEventType.Normal);
        ListTypeB = Datas.FindAll(m => m.MatType == MaterialType.B && m.EventType == SMEventType.Normal);
        ListZone1 = Datas.FindAll(m => m.Zone == 1);
        ListZone2 = Datas.FindAll(m => m.Zone == 2);
        ListZone3 = Datas.FindAll(m => m.Zone == 3);
        ListZone4 = Datas.FindAll(m => m.Zone == 4);
    }

    public MaterialInfor GetItem(string id)
    {
        return Datas.Find(m => m.Id == id);
    }

    public List<MaterialInfor> ListTypeHalloween { get; private set; }

    public List<MaterialInfor> ListTypeS { get; private set; }

    public List<MaterialInfor> ListTypeA { get; private set; }

    public List<MaterialInfor> ListTypeB { get; private set; }

    public List<MaterialInfor> ListZone1 { get; private set; }

    public List<MaterialInfor> ListZone2 { get; private set; }

    public List<MaterialInfor> ListZone3 { get; private set; }

    public List<MaterialInfor> ListZone4 { get; private set; }

    /// <summary>
    /// Only S, A and B have lists; C, P and any other grade give null, as does any grade before
    /// LoadData has run.
    /// </summary>
    public List<MaterialInfor> GetListOfKind(MaterialType type)
    {
        switch (type)
        {
            case MaterialType.A:
                return ListTypeA;
            case MaterialType.B:
                return ListTypeB;
            case MaterialType.S:
                return ListTypeS;
        }

        return null;
    }

    public List<MaterialInfor> MaterialsIntersect(List<MaterialInfor> list1, List<MaterialInfor> list2)
    {
        // Intersect keeps the distinct items of list1, in its order, that also appear in list2;
        // neither material class here overrides Equals, so items match by reference, not by Id.
        return list1.Intersect(list2).ToList();
    }

    public List<MaterialInfor> MaterialsIntersect(List<string> ids)
    {
        // Scans ids once for each material, so the cost is Datas.Count times ids.Count; results
        // keep Datas order, and each entry appears once even if ids repeats an id.
        Predicate<MaterialInfor> existMaterial = material =>
        {
            for (var i = 0; i < ids.Count; i++)
            {
                if (material.Id == ids[i])
                {
                    return true;
                }
            }
            return false;
        };

        return Datas.FindAll(x => existMaterial(x));
    }
}

[Serializable]
public class MaterialSimpleInfo
{
    public string Id;
    public int Amount;

    public MaterialSimpleInfo()
    {
    }

    public MaterialSimpleInfo(string id, int amount)
    {
        Id = id;
        Amount = amount;
    }
}

[Serializable]
public class MaterialInfor : MaterialSimpleInfo
{
    public int EnemyID;
    public int Zone;
    public string Name;
    public string Type;
    public MaterialType MatType;
    public SMEventType EventType;
    public int DropRate;
    public int DropRateMax;
    public int Price;
    public string Description;
    public bool IsBossMaterial;
    public SMCurreny Currency;
    public int count;

    public MaterialInfor()
    {
    }

    public MaterialInfor(string id, int amount) : base(id, amount)
    {
    }

    /// <summary>
    /// Setting through this property, unlike writing the count field, dispatches OnXmasCandyChange
    /// with the new value and false every time.
    /// </summary>
    public int Count
    {
        get
        {
            return count;
        }
        set
        {
            count = value;
            EventDispatcher.Dispatch("OnXmasCandyChange", value, false);
        }
    }

    public MaterialInfor CloneWithCount(int count = 0)
    {
        var res = ObjectCopier.Clone(this);
        // Assigned through Count, so each clone also fires the change event.
        res.Count = count;

        return res;
    }

    /// <summary>
    /// Matching ignores case; text other than s, a, b, c or p leaves MatType as it was.
    /// </summary>
    public void SetType(string type)
    {
        switch (type.ToLower())
        {
            case "s":
                MatType = MaterialType.S;
                break;
            case "a":
                MatType = MaterialType.A;
                break;
            case "b":
                MatType = MaterialType.B;
                break;
            case "c":
                MatType = MaterialType.C;
                break;
            case "p":
                MatType = MaterialType.P;
                break;
        }
    }

    public void SetEventType(string type)
    {
        // Any text other than halloween, in any case, gives Normal.
        switch (type.ToLower())
        {
            case "halloween":
                EventType = SMEventType.Halloween;
                break;
            default:
                EventType = SMEventType.Normal;
                break;
        }
    }

    /// <summary>
    /// Unknown text falls back to Diamond, the same as "diamond"; "candy" maps to HCandy.
    /// </summary>
    public void SetCurrency(string data)
    {
        switch (data.ToLower())
        {
            case "diamond":
                Currency = SMCurreny.Diamond;
                break;
            case "coin":
                Currency = SMCurreny.Coin;
                break;
            case "ticket":
                Currency = SMCurreny.Ticket;
                break;
            case "candy":
                Currency = SMCurreny.HCandy;
                break;
            case "iap":
                Currency = SMCurreny.IAP;
                break;
            default:
                Currency = SMCurreny.Diamond;
                break;
        }
    }

    /// <summary>
    /// Every branch returns 3, so the priority is the same for all grades.
    /// </summary>
    public int GetPriority()
    {
        switch (MatType)
        {
            case MaterialType.S: return 3;
            case MaterialType.A: return 3;
            case MaterialType.B: return 3;
            default: return 3;
        }
    }
}

[Serializable]
public class MaterialResource
{
    public string name;
    public string id;
}
