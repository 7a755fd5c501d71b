/*
 * Shows the player's owned materials as a grid of bag items that tabs can filter, and lets the
 * player extract or sell a chosen amount. LoadAllData rebuilds two maps from DataManager:
 * dicQuantityMaterials holds the count still in the bag for each Id, and dicMaterials links each
 * shown MaterialInfor to its spawned item. Selecting an item moves selectedBorder onto it and
 * opens detailMaterialPanel. The panel's extract and sell callbacks lower the bag count, and
 * RelocateItem raises it again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sydelio.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;


public class MaterialShowUpPanel : MonoBehaviour
{
    #region VARIABLES

    [Header("Single Button")]
    [SerializeField] private ButtonBase btnQuestion;

    [Header("Owned Material")]
    [SerializeField] private ButtonBase btnMaterialTab_All;
    [SerializeField] private ButtonBase btnMaterialTab_B;
    [SerializeField] private ButtonBase btnMaterialTab_A;
    [SerializeField] private ButtonBase btnMaterialTab_S;
    [SerializeField] private RectTransform materialContainer_All;
    [SerializeField] private Transform selectedBorder;
    [SerializeField] private GameObject materialItemPrefab;

    [Header("DetailPanel")]
    [SerializeField] public DetailMaterialPanel detailMaterialPanel;

    /// <summary>
    /// Holds the bag item for each shown material, keyed by the MaterialInfor object. Lookups by Id
    /// go through the scan in GetMaterialInfor.
    /// </summary>
    private Dictionary<MaterialInfor, GameObject> dicMaterials;
    /// <summary>
    /// Holds the remaining bag count for each material Id. Extract and sell lower it, RelocateItem
    /// raises it, and it decides whether an item is visible.
    /// </summary>
    private Dictionary<string, int> dicQuantityMaterials;

    [Header("Material Extract")]
    [SerializeField]
    private MaterialLeftExtractPanel extractPanel;

    private MaterialBagItem currentItemSelected;
    #endregion

    #region SETUP

    /// <summary>
    /// Start calls this once. OnDestroy removes the same two handlers.
    /// </summary>
    private void RegisterEventDispatcher()
    {
        EventDispatcher.AddListener((ushort)GameEvent.MATERIAL_RELOAD_DATA, ReloadData);
        EventDispatcher.AddListener<object>((ushort)GameEvent.INVENTORY_MATERIAL_SELECTED, OnMaterialSelectedChange);
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener((ushort)GameEvent.MATERIAL_RELOAD_DATA, ReloadData);
        EventDispatcher.RemoveListener<object>((ushort)GameEvent.INVENTORY_MATERIAL_SELECTED, OnMaterialSelectedChange);
    }

    /// <summary>
    /// The event carries a plain object, so it is cast to MaterialBagItem before the border moves.
    /// </summary>
    private void OnMaterialSelectedChange(object selected)
    {
        MaterialBagItem item = selected as MaterialBagItem;
        UpdateSelectedBorder(item);
    }

    #endregion

    #region LOGIC

    protected void Start()
    {
        // The border stays hidden until an item is selected.
        selectedBorder.gameObject.SetActive(false);
        RegisterEventDispatcher();
        RegisterButtonListener();
    }

    private void ReloadData()
    {
        // Reload events that arrive while the panel is hidden are ignored. Show reloads anyway
        // when the panel opens.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if (dicQuantityMaterials != null)
        {
            // The map is cleared rather than replaced, so InitDicQuantityMaterials refills the
            // same instance.
            dicQuantityMaterials.Clear();
        }

        if (dicMaterials != null)
        {
            foreach (var item in dicMaterials)
            {
                Destroy(item.Value);
            }
            dicMaterials.Clear();
        }

        LoadAllData();
        extractPanel.ReloadAll();
    }


    /// <summary>
    /// Finds a shown bag item by material Id for tutorial use. It returns null when no shown
    /// material has that Id, for example one filtered out because its count is zero.
    /// </summary>
    public GameObject GetMaterialButtonTutorial(string materialID)
    {
        MaterialInfor mat = dicMaterials.Keys.ToList().Find(x => x.Id == materialID);
        if(mat == null || !dicMaterials.ContainsKey(mat))
        {
            return null;
        }
        return dicMaterials[mat];
    }

    private void LoadAllData()
    {
        // The border is parked under the container and hidden, so the cleanup loop below can skip
        // it instead of destroying it along with an item.
        if (selectedBorder)
        {
            selectedBorder.SetParent(materialContainer_All);
            selectedBorder.gameObject.SetActive(false);
        }

        dicMaterials = new Dictionary<MaterialInfor, GameObject>();
        List<MaterialInfor> matList = DataManager.instance.OwnedMaterials.items;

        // Counts are filled first because the spawn loop below both filters on this map and reads
        // from it.
        InitDicQuantityMaterials(matList);

        // Unity's Destroy takes effect at the end of the frame, so childCount and the child
        // indices stay stable while this loop runs.
        for (int i = 0; i < materialContainer_All.childCount; i++)
        {
            if (materialContainer_All.GetChild(i) != selectedBorder)
            {
                Destroy(materialContainer_All.GetChild(i).gameObject);
            }
        }


        // With no owned materials, the grid stays empty and the border stays hidden.
        if (matList.Count <= 0)
        {
            selectedBorder.gameObject.SetActive(false);
            return;
        }

        for (int i = 0; i < matList.Count; i++)
        {
            var item = matList[i];
            // Skips empty stacks, materials of type P, and Ids whose bag count is zero.
            // InitDicQuantityMaterials applies the same filters, so every spawned Id has an entry
            // in the count map.
            if (item.Count <= 0
                || item.MatType == MaterialType.P
                || (dicQuantityMaterials.ContainsKey(item.Id) && dicQuantityMaterials[item.Id] == 0))
                continue;

            var materialGO = materialItemPrefab.Spawn(materialContainer_All);
            materialGO.transform.localScale = new Vector3(1f, 1f, 1f);
            MaterialBagItem material = materialGO.gameObject.GetComponent<MaterialBagItem>();
            // The item shows the bag count. For a repeated Id, that count comes from the first
            // list entry with that Id.
            material.Init(item, dicQuantityMaterials[item.Id]);
            dicMaterials.Add(item, materialGO.gameObject);
        }

    }

    /// <summary>
    /// Adds one entry per Id that has a positive count and a type other than P. An Id that is
    /// already present keeps its earlier count, so the first list entry wins. The map is not
    /// cleared here; ReloadData does that.
    /// </summary>
    private void InitDicQuantityMaterials(List<MaterialInfor> list)
    {
        if (dicQuantityMaterials == null)
        {
            dicQuantityMaterials = new Dictionary<string, int>();
        }

        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];

            if (item.Count <= 0
                || item.MatType == MaterialType.P
                || dicQuantityMaterials.ContainsKey(item.Id)
                || (dicQuantityMaterials.ContainsKey(item.Id) && dicQuantityMaterials[item.Id] == 0))
                continue;

            dicQuantityMaterials.Add(item.Id, item.Count);
        }
    }

    /// <summary>
    /// Hides the item when the count reaches zero and re-initialises it with the new count. For
    /// example, 5 owned with 5 extracted leaves 0, so the item is hidden but stays in both maps.
    /// </summary>
    private void UpdateDicQuantityMaterials(string id, int quantityRemain)
    {
        var matInfo = GetMaterialInfor(id);

        dicMaterials[matInfo].gameObject.SetActive(!(quantityRemain == 0));
        dicMaterials[matInfo].GetComponent<MaterialBagItem>().Init(matInfo, quantityRemain);
    }

    /// <summary>
    /// Moves the border out of the grid before ReloadData destroys the items, because a border
    /// sitting under a selected item would be destroyed with it. The panel then opens on the All
    /// tab.
    /// </summary>
    public void Show()
    {
        selectedBorder.transform.SetParent(materialContainer_All.parent);
        ReloadData();
        ShowMaterial_All();
    }

    public void ShowTab(InventoryPageType tab)
    {
        extractPanel.ShowTab(tab);
    }
    #endregion

    /// <summary>
    /// Adds a returned amount back to the bag count and refreshes the item. For example, 2 left in
    /// the bag plus 3 returned gives 5, and the item is shown again.
    /// </summary>
    public void RelocateItem(string id, int quantity) {
        dicQuantityMaterials[id] += quantity;
        UpdateDicQuantityMaterials(id, dicQuantityMaterials[id]);
    }

    #region ---------------------------------MATERIAL BUTTON---------------------------------

    /// <summary>
    /// Turns off the first child of every tab button. Each tab handler then turns its own button's
    /// child back on.
    /// </summary>
    private void HideAllMaterial()
    {
        btnMaterialTab_All.transform.GetChild(0).gameObject.SetActive(false);
        btnMaterialTab_B.transform.GetChild(0).gameObject.SetActive(false);
        btnMaterialTab_A.transform.GetChild(0).gameObject.SetActive(false);
        btnMaterialTab_S.transform.GetChild(0).gameObject.SetActive(false);

    }

    private void ShowMaterial_All()
    {
        HideAllMaterial();

        btnMaterialTab_All.transform.GetChild(0).gameObject.SetActive(true);

        // Shows again every item with a nonzero count. Items at zero stay hidden.
        foreach (var item in dicMaterials)
        {
            if (dicQuantityMaterials[item.Key.Id] != 0 && !item.Value.activeInHierarchy)
            {
                item.Value.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Handles tabs B, A and S. Items of other types are hidden, and items of the chosen type are
    /// shown when their count is above zero.
    /// </summary>
    private void ShowKindMaterial(MaterialType type)
    {
        HideAllMaterial();

        ButtonBase btnSelectedMaterial = null;

        if (type == MaterialType.B)
        {
            btnSelectedMaterial = btnMaterialTab_B;
        }
        else if (type == MaterialType.A)
        {
            btnSelectedMaterial = btnMaterialTab_A;
        }
        else if (type == MaterialType.S)
        {
            btnSelectedMaterial = btnMaterialTab_S;

        }
        btnSelectedMaterial.transform.GetChild(0).gameObject.SetActive(true);

        foreach (var item in dicMaterials)
        {
            if (item.Key.MatType != type)
            {
                item.Value.SetActive(false);
            }
            else if (!item.Value.activeInHierarchy && dicQuantityMaterials[item.Key.Id] > 0)
            {
                item.Value.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Ignores hidden items. Otherwise the border becomes the item's first child, so it draws
    /// behind the item's other UI children. The detail panel then gets the current bag count along
    /// with the extract and sell callbacks.
    /// </summary>
    private void UpdateSelectedBorder(MaterialBagItem selected)
    {
        if (!selected.gameObject.activeInHierarchy)
        {
            return;
        }
        currentItemSelected = selected;
        if (!selectedBorder.gameObject.activeInHierarchy)
            selectedBorder.gameObject.SetActive(true);
        selectedBorder.SetParent(selected.transform);
        selectedBorder.SetAsFirstSibling();
        selectedBorder.localPosition = Vector3.zero;
        selectedBorder.localScale = Vector3.one;
        detailMaterialPanel.UpdateData(selected.data, dicQuantityMaterials[selected.data.Id], OnExtractClicked, OnSellClicked);
    }

    #endregion

    #region ---------------------------------MATERIAL ITEM CLICK---------------------------------

    /// <summary>
    /// A positive amount moves that many units to the extract panel and lowers the bag count. The
    /// border is parked and hidden first, so it is not left on an item that
    /// UpdateDicQuantityMaterials may hide. Zero or less only shows an error notice.
    /// </summary>
    private void OnExtractClicked(string id, int quantity)
    {
        if (quantity > 0)
        {
            MaterialInfor mat = GetMaterialInfor(id);
            selectedBorder.SetParent(materialContainer_All);
            selectedBorder.gameObject.SetActive(false);
            extractPanel.AddMaterial(dicMaterials[mat].GetComponent<MaterialBagItem>(), quantity);
            detailMaterialPanel.gameObject.SetActive(false);
            dicQuantityMaterials[id] -= quantity;
            UpdateDicQuantityMaterials(id, dicQuantityMaterials[id]);
        }
        else
        {
            NotificationText.Instance.Show("You must choose more than an unit", NotificationText.NoticeType.Error);
        }

    }

    /// <summary>
    /// Lowers the bag count and pays Price times quantity in coins; for example, price 12 with 3
    /// sold gives 36. It then decreases the owned amount in DataManager and closes the detail panel
    /// after the notice.
    /// </summary>
    private void OnSellClicked(string id, int quantity)
    {
        if (quantity > 0)
        {
            dicQuantityMaterials[id] -= quantity;
            MaterialInfor mat = GetMaterialInfor(id);
            MaterialInfor matInfor = DataManager.instance.GetMaterial(id);
            var salePrice = matInfor.Price * quantity;
            PrefData.UpdateCoin(salePrice, false, true);

            DataManager.instance.OwnedMaterials.DecreaseAmount(id, quantity);
            StartCoroutine(Annouce(string.Format("You was refunded {0} coin", salePrice), () =>
            {
                detailMaterialPanel.gameObject.SetActive(false);
            }));

            // A sold-out entry is dropped from both maps and its bag item leaves the container.
            if (dicQuantityMaterials.ContainsKey(id))
            {
                if (dicQuantityMaterials[id] == 0)
                {
                    // The border is moved off the item first so that Destroy does not take it
                    // along.
                    selectedBorder.SetParent(materialContainer_All);
                    selectedBorder.gameObject.SetActive(false);
                    Destroy(dicMaterials[mat]);
                    dicQuantityMaterials.Remove(id);
                    dicMaterials.Remove(mat);
                    return;
                }
                // A stack with units left stays in place and just shows the new count.
                UpdateDicQuantityMaterials(id, dicQuantityMaterials[id]);
            }
        }
        else
        {
            NotificationText.Instance.Show("You must choose more than an unit", NotificationText.NoticeType.Error);
        }
    }

    /// <summary>
    /// Shows the notice, waits on Yielder.Get for 0.3 seconds, then runs the callback.
    /// </summary>
    IEnumerator Annouce(string text, System.Action afterAnnouce)
    {
        NotificationText.Instance.Show(text, NotificationText.NoticeType.Error);
        yield return Yielder.Get(0.3f);
        afterAnnouce();
    }


    #endregion

    #region  ----------------ASSIGN BUTTON LISTENER--------------------
    /// <summary>
    /// Tabs B, A and S all reuse ShowKindMaterial with their own type. The All tab has its own
    /// handler.
    /// </summary>
    private void RegisterButtonListener()
    {
        btnMaterialTab_All.onClick.AddListener(ShowMaterial_All);
        btnMaterialTab_B.onClick.AddListener(() => { ShowKindMaterial(MaterialType.B); });
        btnMaterialTab_A.onClick.AddListener(() => { ShowKindMaterial(MaterialType.A); });
        btnMaterialTab_S.onClick.AddListener(() => { ShowKindMaterial(MaterialType.S); });

    }
    #endregion

    /// <summary>
    /// Sends the whole bag count of every Id to OnExtractClicked. Keys and values are copied to
    /// lists first because those calls change dicQuantityMaterials. An Id already at zero only
    /// raises the error notice.
    /// </summary>
    public void OnAutoFill()
    {
        List<string> listDicKey = dicQuantityMaterials.Keys.ToList();
        List<int> listDicValue = dicQuantityMaterials.Values.ToList();
        for (int i = 0; i < listDicKey.Count; i++)
        {
            OnExtractClicked(listDicKey[i], listDicValue[i]);
        }
    }

    /// <summary>
    /// Scans the shown materials one by one. It returns the last key with a matching Id, or null
    /// when none matches.
    /// </summary>
    public MaterialInfor GetMaterialInfor(string id)
    {
        MaterialInfor matInfor = null;
        foreach (var item in dicMaterials)
        {
            if (item.Key.Id == id)
            {
                matInfor = item.Key;
            }
        }
        return matInfor;
    }
}
