using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class SpecCharacterManager : UnityEngine.MonoBehaviour
{
    public void Init() { }
    public float GetDmgWeapon(WeaponInfor weapon, bool random) { return default; }
    public Tuple<float[], DamageTextType[]> GetArrayDmgAndCritWeapon(WeaponInfor weapon) { return default; }
}
