using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of a skins tab: one button for each skin, spawned as needed, a frame around the selected
/// one, and the buttons that buy the selected skin with coins or gems.
/// </summary>
public class InventorySkinsContent : MonoBehaviour
{
    [SerializeField] protected GameObject btnSkinItem;
    [SerializeField] protected Transform skinContainer;
    [SerializeField] protected Image imgSelectedCard;
    [SerializeField] protected ButtonBase btnUnlockGem;
    [SerializeField] protected ButtonBase btnUnlockCoin;

    protected List<ButtonBase> listBtnSkinItem;

    public virtual void Awake()
    {
        listBtnSkinItem = new List<ButtonBase>();
        imgSelectedCard.gameObject.SetActive(false);
        // The price labels are the buttons' titles.
        btnUnlockCoin.SetTitle(string.Empty, ButtonBase.TitleType.TMP);
        btnUnlockGem.SetTitle(string.Empty, ButtonBase.TitleType.TMP);
        btnUnlockCoin.gameObject.SetActive(false);
        btnUnlockGem.gameObject.SetActive(false);
        AssignEventToButton();
    }

    public virtual void AssignEventToButton()
    {
    }

    /// <summary>
    /// A skin button was tapped; subclasses show or apply that skin.
    /// </summary>
    protected virtual void SelectCard(ButtonBase btnSkin)
    {
    }

    protected void SpawnBtnSkinItem(int count)
    {
        for (int i = 0; i < count; i++)
        {
            ButtonBase btnSkin = Instantiate(btnSkinItem, skinContainer).GetComponent<ButtonBase>();
            // Numbered in the order of the skins they show.
            btnSkin.name = "SkinItem" + (listBtnSkinItem.Count + 1);
            btnSkin.transform.localScale = Vector3.one;
            btnSkin.onClick.AddListener(() => SelectCard(btnSkin));
            listBtnSkinItem.Add(btnSkin);
        }
    }
}
