/*
 * Lists the keys for game-wide events: changes to currency, spells and materials; equipping,
 * crafting, upgrading and unlocking; combat, jumps and landings; character health changes and
 * thresholds; replays, achievements, messages, skins and missions. The members take implicit
 * values counting up from zero in declaration order. Inserting or reordering a member therefore
 * renumbers every later key, and any integer stored for a key would then point at a different
 * event.
 */
namespace Sydelio.Common
{
    public enum EventKey
    {
        OnCoinChange,
        OnGemChange,
        OnCandyChange,
        OnTicketChange,
        OnSpellsSwordChange,
        OnSpellsHeroChange,
        OnSpellsPetChange,
        OnLevelSelectedChange,
        OnNewMapLevelUnlocked,
        OnEquipWeapon,
        OnCraftedWeapon,
        OnUpgradeWeapon,
        OnUpgradeCharacter,
        OnUpgradePet,
        OnNewPetUnlocked,
        OnNewWeaponSkinUnlocked,
        OnNewCharacterSkinUnlocked,
        OnSelectCharacterSkin,
        OnEquipCharacter,
        OnEquipPet,
        OnMaterialChange,
        OnMaterialSelectedChange,
        GoSpecialMap,
        OnStartGameApplyPassive,
        OnEnemyDie,
        OnEnemyOrBossDropCoin,
        OnBossDie,
        OnCharacterDie,
        OnReAffectPassive,
        OnAttackEnemy,
        OnAttackBoss,
        OnEndAttackBoss,
        OnPickCoinUp,
        OnJump,
        OnGrounded,
        OnChangeHpCharacter,
        OnHpCharacterLess60,			//Take 40% damage
        OnHpCharacterLess10,			//Take 90% damage
        OnReplayGame,
        OnButtonStepClicked,
        OnUpdateAchievement,
        OnGotNewMessage,
        OnUpdateCharacterData,
        OnChangeSkinInventory,
        OnMissionComplete
    }
}
