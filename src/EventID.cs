/// <summary>
/// Event ids of the equipment, crafting and battle screens for EventDispatcher. They are dispatched
/// either as EventID or cast to int; both reach the same listeners.
/// </summary>
public enum EventID
{
    CharacterChange,
    CraftCanceled,
    CraftSuccessed,
    EnemyDie,
    LevelChanged,
    OnCharacterSelectedChanged,
    OnEndWave,
    OnEnemyDead,
    OnEquippedCharacter,
    OnEquippedPet,
    OnEquippedWeapon,
    OnLoadItemSwordRapidFire,
    OnLoadItemsEquipPetPanel,
    OnLoadItemsEquipWeaponPanel,
    OnPreStartBattle,
    OnTouchedEnemy,
    OnUpdateBossHandle,
    SkillUnlocked
}
