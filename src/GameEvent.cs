using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public enum GameEvent
{
    INVENTORY_MATERIAL_SELECTED,
    MATERIAL_RELOAD_DATA,
    OnUnlockNewLevel,
    PetCrafted,
    SPELLS_UPDATED,
    SaveCharacter,
    UnlockCharacter,
    UnlockNewWeapon,
    UnlockPet,
}
