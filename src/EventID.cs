using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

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
    SkillUnlocked,
}
