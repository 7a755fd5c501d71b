/*
 * Displays the saved coin count as a currency widget whose button opens the shop's coin tab when
 * clicked.
 */
using UnityEngine;
using UnityEngine.Events;

public class CoinInfo : CurrencyInfo
{
    protected override int CurrentValue => PrefData.CurrentCoin;

    protected override void SetUpKeyEvent()
    {
        KeyEvent = KeyEventType.Coin;
    }

    private void Start()
    {
        GetComponent<ButtonBase>().onClick.AddListener(() =>
        {
            Menu.Instance.ShowShopPanel(ShopPanel.Tab.Coin);
        });
    }
}
