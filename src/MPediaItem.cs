/*
 * Resizes its icon image to the sprite's native size on request.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MPediaItem : MonoBehaviour
{
    [SerializeField] private Image icon;

    public void OnNativesizeIcon()
    {
        Debug.Log("Native size");
        icon.SetNativeSize();
    }
}
