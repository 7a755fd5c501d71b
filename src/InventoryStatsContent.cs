using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of a stats tab: the upgrade button and a row of passive buttons, one for each passive
/// tier of the item, spawned once when the tab wakes.
/// </summary>
public class InventoryStatsContent<T> : MonoBehaviour
{
    [SerializeField] protected ButtonBase btnUpgrade;
    [SerializeField] protected GameObject btnSupportPassive;
    [SerializeField] protected Transform btnPassiveContainer;
    [SerializeField] protected int passiveCount = 3;

    protected List<GameObject> listBtnPassive;

    public virtual void Awake()
    {
        AssignVariable();
    }

    protected virtual void AssignVariable()
    {
        SpawnBtnSupportPassive(passiveCount);
    }

    /// <summary>
    /// Subclasses add the count new buttons to listBtnPassive after calling this.
    /// </summary>
    protected virtual void SpawnBtnSupportPassive(int count)
    {
        if (listBtnPassive == null)
        {
            listBtnPassive = new List<GameObject>();
        }
    }

    protected void IgnoreAllButton(bool ignore)
    {
        foreach (GameObject btnPassive in listBtnPassive)
        {
            btnPassive.GetComponent<ButtonBase>().SetState(!ignore);
        }
    }
}
