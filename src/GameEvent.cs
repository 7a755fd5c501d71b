/// <summary>
/// Event ids of the data layer, always dispatched cast to int or ushort.
/// </summary>
public enum GameEvent
{
    // Numbered from 1000 so that a (int)GameEvent never equals a (int)EventID: both go through the
    // int overloads of EventDispatcher.
    INVENTORY_MATERIAL_SELECTED = 1000,
    MATERIAL_RELOAD_DATA,
    OnUnlockNewLevel,
    PetCrafted,
    SPELLS_UPDATED,
    SaveCharacter,
    UnlockCharacter,
    UnlockNewWeapon,
    UnlockPet
}
