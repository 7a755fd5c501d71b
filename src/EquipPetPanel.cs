/*
 * A panel listing the player's owned pets as EquipPetItem cards. The cards are rebuilt from
 * DataManager's pet data on Start, on every Show and on OnLoadItemsEquipPetPanel. A single
 * selectedBorder transform is moved under the card of the current pet while loading, and under
 * whichever card dispatches OnEquippedPet. The Equip button only closes the panel, because
 * choosing a card already records the pet.
 */
using System.Collections.Generic;
using Sydelio.Common;
using UnityEngine;
using UnityEngine.Events;

public class EquipPetPanel : MonoFrame
{
    [SerializeField] private ButtonBase btnQuestion;
    [SerializeField] private ButtonBase btnEquip;

    [Header("List Item")]
    [SerializeField] private Transform itemContainer;
    [SerializeField] private Transform selectedBorder;
    [SerializeField] private GameObject itemPrefab;

    List<EquipPetItem> listPet;

    /// <summary>
    /// A null or non-card payload skips reparenting, but the border's local position and scale are
    /// still reset.
    /// </summary>
    void OnPetSelected(object petItem)
    {
        EquipPetItem item = petItem as EquipPetItem;

        if (item != null)
        {
            selectedBorder.SetParent(item.transform);
            selectedBorder.gameObject.SetActive(true);
            // Making the border the first sibling draws it before the card's other children, so it
            // sits behind them.
            selectedBorder.SetAsFirstSibling();
        }

        selectedBorder.localPosition = Vector3.zero;
        selectedBorder.localScale = Vector3.one;
    }

    protected override void Start()
    {
        base.Start();
        RegisterButtonListener();
        EventDispatcher.AddListener(EventID.OnEquippedPet, OnPetSelected);
        EventDispatcher.AddListener(EventID.OnLoadItemsEquipPetPanel, LoadItems);
        LoadItems();
    }

    public override void Show(object arrayData = null, bool animated = false)
    {
        base.Show(arrayData, animated);
        LoadItems();
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener(EventID.OnEquippedPet, OnPetSelected);
        EventDispatcher.RemoveListener(EventID.OnLoadItemsEquipPetPanel, LoadItems);
    }

    public void LoadItems()
    {
        // The border is moved out of the container first, so it is not among the card children
        // that are cleared next.
        selectedBorder.SetParent(itemContainer.transform.parent);
        
        itemContainer.ClearChilds();

        // A fresh list is created on each load. The old cards were already cleared from the
        // container.
        listPet = new List<EquipPetItem>();

        var petDatas = DataManager.instance.UserPetData.Datas;

        var currentPetID = PrefData.CurrentPetID;

        for (int i = 0; i < petDatas.Count; i++)
        {
            var petData = petDatas[i];

            // Pets the player does not own get no card.
            if (!petData.IsOwn)
                continue;

            var petItem = itemPrefab.Spawn(itemContainer).GetComponent<EquipPetItem>();
            petItem.transform.localScale = Vector3.one;

            petItem.Init(petData);

            // The card matching PrefData.CurrentPetID gets the border. If no card matches, the
            // border stays parked beside the container.
            if (petItem.petInfo.ID == currentPetID)
            {
                OnPetSelected(petItem);
            }

            listPet.Add(petItem);
        }
    }

    #region Buttons

    private void RegisterButtonListener()
    {
        btnEquip.onClick.AddListener(OnClickEquipButton);
        btnQuestion.onClick.AddListener(OnClickQuestionButton);
    }

    void OnClickQuestionButton()
    {

    }

    void OnClickEquipButton()
    {
        // Closing is all this button does; the selection was saved when the card was clicked.
        Hide(true);
    }

    #endregion

}
