/*
 * Lists a pet's skins as buttons, showing only the ones the pet owns, and handles picking one.
 * OnChangeInventoryData caches the pet even while the panel is hidden, so OnEnable can draw it
 * later. SelectCard marks the chosen button, reports the pet's ID to DataManager and moves the
 * selection image onto that button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PetSkinsContent : InventorySkinsContent
{
    [SerializeField] private PetBagPanel petBagPanel;

    private PetInfor petInfor;
    private int currentSkinID = -1;
    private GListPetData GPetData
    {
        get
        {
            return DataManager.instance.UserPetData;
        }
    }

    private void OnEnable()
    {
        if (petInfor == null)
        {
            return;
        }
        ReloadInventoryData();
    }

    private void OnDisable()
    {
        // The selection is forgotten whenever the panel hides.
        currentSkinID = -1;
    }

    private void ReloadInventoryData()
    {
        OnChangeInventoryData(petInfor);
    }

    public void OnChangeInventoryData(PetInfor infor)
    {
        petInfor = infor;

        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if (listBtnSkinItem == null || infor.LevelInfos == null)
        {
            return;
        }

        // k is the number of skins minus the number of buttons. A positive k spawns the missing
        // buttons; otherwise trailing buttons are hidden down to index Count-1+k. For example, 5
        // buttons and 3 skins give k = -2, which hides indices 4, 3 and 2; the loop below then
        // sets index 2 again.
        int k = petInfor.ListSkin.Count - listBtnSkinItem.Count;
        if (k > 0)
        {
            SpawnBtnSkinItem(k);
        }
        else
        {
            for (int i = listBtnSkinItem.Count - 1; i >= listBtnSkinItem.Count - 1 + k; i--)
            {
                listBtnSkinItem[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < petInfor.ListSkin.Count; i++)
        {
            // Each skin button is visible only when the pet owns that skin.
            listBtnSkinItem[i].gameObject.SetActive(petInfor.IsOwnSkin(petInfor.ListSkin[i].ID));
            listBtnSkinItem[i].GetComponent<PetSkinsItem>().UpdateStateButton(petInfor.ListSkin[i], infor.IsOwnSkin(infor.ListSkin[i].ID), false, petInfor.ListSkin[i].Name);
        }
        return;
    }

    protected override void SelectCard(ButtonBase btnSkin)
    {
        base.SelectCard(btnSkin);
        PetSkinsItem skinItem = btnSkin.GetComponent<PetSkinsItem>();
        skinItem.SelectButton(true);
        currentSkinID = skinItem.Data.ID;

        // While the panel is hidden, only the button state and currentSkinID change.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        DataManager.instance.SetSkinWasEquiped(petInfor.ID);
        petBagPanel.InventoryLeftPanelInfo.ChangeSkinInventory(skinItem.Data.Name, Global.Instance.SpriteCache.GetPetSprite(skinItem.Data.ImgName));

        for (int i = 0; i < listBtnSkinItem.Count; i++)
        {
            if (listBtnSkinItem[i] != btnSkin)
            {
                listBtnSkinItem[i].GetComponent<PetSkinsItem>().SelectButton(false);
            }
        }

        //MOVE CARD TO SLOT
        imgSelectedCard.transform.SetParent(btnSkin.transform);
        imgSelectedCard.gameObject.SetActive(true);
        // As the first child, the selection image draws behind the button's other UI children.
        imgSelectedCard.transform.SetAsFirstSibling();
        imgSelectedCard.transform.localScale = Vector3.one;
        imgSelectedCard.transform.localPosition = Vector3.zero;

        List<PetSkin> skins = petInfor.ListSkin;
        // Without a skin list, both unlock buttons are hidden.
        if (skins == null)
        {
            btnUnlockCoin.gameObject.SetActive(false);
            btnUnlockGem.gameObject.SetActive(false);
            return;
        }
    }
}
