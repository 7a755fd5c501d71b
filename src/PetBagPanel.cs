using System.Collections.Generic;

/// <summary>
/// The pet bag: one pet at a time, browsed with the arrows of the left panel. An owned pet shows
/// its stats and skins tabs, another one its craft tab. It opens on the pet in use.
/// </summary>
public class PetBagPanel : BagPanelBase
{
    public InventoryLeftPanelInfo InventoryLeftPanelInfo;
    public PetExtendContent PetExtendWeapon;

    private int currentIndex;

    private List<PetInfor> Pets
    {
        get { return DataManager.instance.UserPetData.Datas; }
    }

    private void Awake()
    {
        InventoryLeftPanelInfo.OnNextInventory = () => ShowPet(currentIndex + 1);
        InventoryLeftPanelInfo.OnPreInventory = () => ShowPet(currentIndex - 1);
    }

    public override void Show(object data = null, bool animated = true)
    {
        base.Show(data, animated);
        int inUse = Pets.FindIndex(p => p.ID == PrefData.CurrentPetID);
        ShowPet(inUse < 0 ? 0 : inUse);
    }

    private void ShowPet(int index)
    {
        if (Pets.Count == 0)
        {
            return;
        }
        currentIndex = (index % Pets.Count + Pets.Count) % Pets.Count;
        PetInfor pet = Pets[currentIndex];
        InventoryLeftPanelInfo.UpdateWeaponInfo(InventoryPageType.Pet, pet.currentLevel + 1, pet.Name, Global.Instance.SpriteCache.GetPetSprite(pet.ImgName));
        // The skins tab keeps the pet even when it is not owned yet, so it is ready once crafted.
        PetExtendWeapon.SkinsContent.OnChangeInventoryData(pet);
        if (pet.IsOwn)
        {
            PetExtendWeapon.StatsContent.OnChangeInventoryData(pet);
            PetExtendWeapon.OnOpenCurrentContent();
        }
        else
        {
            PetExtendWeapon.BeganContent.OnUpdatePetInfor(pet);
            PetExtendWeapon.OpenBeganContent();
        }
    }
}
