using System.Collections.Generic;
using Sydelio.Common;
using TMPro;
using UnityEngine;

/// <summary>
/// Base of the currency counters: shows CurrentValue and refreshes it on the change event of its
/// currency (KeyEvent, set by SetUpKeyEvent).
/// </summary>
public abstract class CurrencyInfo : MonoBehaviour
{
    public enum KeyEventType
    {
        Coin
    }

    private static readonly Dictionary<KeyEventType, EventKey> ChangeEvents = new Dictionary<KeyEventType, EventKey>
    {
        { KeyEventType.Coin, EventKey.OnCoinChange }
    };

    [SerializeField] private TMP_Text txtValue;

    protected KeyEventType KeyEvent;

    protected abstract int CurrentValue { get; }

    private void Awake()
    {
        SetUpKeyEvent();
    }

    private void OnEnable()
    {
        EventDispatcher.AddListener(ChangeEvents[KeyEvent], UpdateValue);
        UpdateValue();
    }

    private void OnDisable()
    {
        EventDispatcher.RemoveListener(ChangeEvents[KeyEvent], UpdateValue);
    }

    protected virtual void SetUpKeyEvent()
    {
    }

    private void UpdateValue()
    {
        txtValue.text = CurrentValue.ToString();
    }
}
