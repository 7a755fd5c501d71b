/*
 * A shop cell for a limited-time pack paid in gems or through an in-app purchase. Init fills the
 * cell from a LimitedPackInfo, sets up the buy button and starts a countdown that updates once per
 * second until the pack's end time. A successful purchase grants materials, a character and an
 * optional random bonus chest. A non-consumable pack is then recorded as owned, and its button
 * becomes a disabled OWNED label.
 */
using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class SalePackItem : MonoBehaviour
{
    [SerializeField] private Image mainIcon;
    [SerializeField] private TextMeshProUGUI txtName, txtValue;
    [SerializeField] private GameObject bonusObj;
    [SerializeField] private TextMeshProUGUI txtTimeLeftCoundown;
    [SerializeField] private ButtonBase btnBuy;
    private double totalTimeLeft;
    private LimitedPackInfo info;

    public void Init(LimitedPackInfo infomation)
    {
        info = infomation;
        // With null info the cell stays unfilled and no countdown starts.
        if (info == null)
            return;

        txtName.text = info.name;
        mainIcon.sprite = info.mainIcon;
        mainIcon.SetNativeSize();
        mainIcon.rectTransform.anchoredPosition = info.anchorPos;
        txtValue.text = $"<size=75%>x</size>{info.materialValue}";
        bonusObj.SetActive(info.hasBonusChest);
        UpdateButtonBuyState();
        
        // The remaining seconds come from the local clock. The countdown text stays empty until
        // the first tick, one second later.
        totalTimeLeft = info.endTime.ToDateTime().Subtract(System.DateTime.Now).TotalSeconds;
        // The repeating call finds UpdateTotalTimeLeft by name, so renaming that method stops the
        // countdown without any compile error.
        InvokeRepeating("UpdateTotalTimeLeft", 1.0f, 1.0f);
    }

    private void UpdateButtonBuyState()
    {
        if (PrefData.IsOwnedPack(info.packID))
        {
            btnBuy.SetState(false);
            btnBuy.SetTitle("OWNED", ButtonBase.TitleType.TMP);
        }
        else
        {
                
            // Existing listeners are removed first, so repeated calls leave only one purchase
            // handler.
            btnBuy.onClick.RemoveAllListeners();
            btnBuy.onClick.AddListener(OnClickButtonBuy);
            if (info.currency == SMCurreny.Diamond)
                btnBuy.SetTitle("<sprite=\"text_icon\" name=\"gem\"/>" + info.price.ToString(), ButtonBase.TitleType.TMP);
            else if (info.currency == SMCurreny.IAP)
            {
                // The localized price is followed directly by the currency symbol, with no space
                // between them.
                btnBuy.SetTitle(MonoService<UnityIap>.Instance.GetLocalPrice(info.packID, (decimal) info.price).localizedPrice.ToString() + MonoService<UnityIap>.Instance.GetLocalPrice(info.packID, (decimal) info.price).symbol, 
                    ButtonBase.TitleType.Text);
            }
        }
    }

    private void UpdateTotalTimeLeft()
    {
        totalTimeLeft = info.endTime.ToDateTime().Subtract(System.DateTime.Now).TotalSeconds;
        txtTimeLeftCoundown.text = "<sprite=\"text_icon\" name=\"clock\"/>" + Utilities.ConvertToTimeFormat3(totalTimeLeft);
    }

    #region ButtonClick

    private void OnClickButtonBuy()
    {
        if (info.currency == SMCurreny.Diamond)
        {
            // With enough gems the pack is granted at once, with no confirm popup.
            if (PrefData.CurrentGem < info.price)
                Popup.Instance.ShowConfirmPopup(()=>
                {
                    Menu.Instance.ShowShopPanel(ShopPanel.Tab.Gem);
                 }, null, $"You don't have enough <sprite=\"text_icon\" name=\"gem\"/>{info.price}\nWould you like to buy some?");
            else
                OnBuyPackSuccess();
        } else if (info.currency == SMCurreny.IAP)
        {
            MonoService<UnityIap>.Instance.Buy(info.packID, OnBuyPackSuccess, OnBuyPackFailed);
        }
    }

    private void OnBuyPackSuccess()
    {
        // Gems are deducted only for diamond packs. An IAP pack reaches this method through the
        // store's success callback.
        if (info.currency == SMCurreny.Diamond)
            PrefData.UpdateGem(-(int) info.price, false);
        if (info.materialValue > 0)
        {
            DataManager.instance.OwnedMaterials.AddItem(info.material.id, info.materialValue);
            DataManager.instance.SaveOwnedMaterialsData();
        }

        if (info.characterID > 0)
        {
            DataManager.instance.SaveCharacter(info.characterID, 1, 0);
        }
        
        if (info.hasBonusChest)
        {
            var chests = DataManager.instance.ChestBaseData.GetChests(info.bonusChest);
            if (chests != null && chests.Length > 0)
            {
                // A single chest is used directly. With several, Random.Range excludes its upper
                // bound, so three chests give an index of 0, 1 or 2.
                Popup.Instance.ShowPopup<OpenChestPopup>(Global.Instance.PrefabCache.OpenChestPopup, chests[chests.Length == 1 ? 0 : Random.Range(0, chests.Length)]);
            }
        }
        NotificationText.Instance.Show($"Buy {info.name} Successfully", NotificationText.NoticeType.Info);

        // Consumable packs are not marked as owned and stay buyable.
        if (info.packType == ProductType.NonConsumable)
        {
            PrefData.SetOwnedPack(info.packID);
            UpdateButtonBuyState();
        }
    }

    private void OnBuyPackFailed()
    {
        NotificationText.Instance.Show("Pucharse Failure!", NotificationText.NoticeType.Error);
    }

    #endregion

}
