/*
 * Fills an inventory slot with a pet. It stores the pet data and resets the icon's rotation. If a
 * sprite is cached for the pet, it shows that sprite at half its native size, placed on the
 * sprite's pivot. The black mask is always switched on.
 */
using UnityEngine;
using UnityEngine.UI;
public class InventoryPetItem : InventoryItem<PetInfor>
{
    public PetInfor Data;

    public void SetData(PetInfor data, string time)
    {

        Data = data;
        mainIcon.transform.eulerAngles = Vector3.zero;
        Sprite icon = Global.Instance.SpriteCache.GetPetSprite(Data.ImgName);
        if (icon)
        {
            mainIcon.sprite = icon;
            mainIcon.SetNativeSize();
            mainIcon.rectTransform.sizeDelta *= 0.5f;
            mainIcon.rectTransform.pivot = ImageTool.GetPivot(icon);
            mainIcon.rectTransform.anchoredPosition = Vector2.zero;
        }
        blackMaskIcon.gameObject.SetActive(true);
    }
}
