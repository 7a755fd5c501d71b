/*
 * A shop cell for the "remove_ads" purchase. Start wires the buy button and calls UpdateStatus.
 * UpdateStatus shows the owned marker when PrefData.NoAds is set, and otherwise shows the buy
 * button with the localized price. A successful purchase sets the flag, counts the purchase and
 * refreshes the cell.
 */
using Sydelio.Common;
using UnityEngine;
using UnityEngine.UI;

public class NoAdsCell : MonoBehaviour
{

    [SerializeField] private ButtonBase _btnBuy;
    [SerializeField] private GameObject _owned;
    
    // Start is called before the first frame update
    void Start()
    {
        _btnBuy.onClick.AddListener(OnButtonBuyClicked);
        UpdateStatus();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    private void UpdateStatus()
    {
        if (PrefData.NoAds)
        {
            _owned.SetActive(true);
            _btnBuy.gameObject.SetActive(false);
        } else
        {
            // The price is formatted with at most two decimals, so 1.50 shows as "1.5" and 2 shows
            // as "2".
            var iapData = MonoService<UnityIap>.Instance.GetLocalPrice("remove_ads", (decimal) 1.99f);
            _btnBuy.SetTitle($"{string.Format("{0:0.##}", iapData.localizedPrice)} {iapData.symbol}",
                ButtonBase.TitleType.Text);
            _btnBuy.gameObject.SetActive(true);
            _owned.SetActive(false);
        }
    }

    #region Button Click
    private void OnButtonBuyClicked()
    {
        MonoService<UnityIap>.Instance.Buy("remove_ads", () =>
        {
            PrefData.UseIAPTimes++;
            PrefData.NoAds = true;
            UpdateStatus();
        }, () =>
        {
            
        });
    }
    #endregion

}
