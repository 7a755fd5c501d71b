using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class PlayerController : UnityEngine.MonoBehaviour
{
    public static PlayerController Instance { get; set; }
    public List<MaterialInfor> collectedDropItems;
    public WeaponInfor GetCharacterSword() { return default; }
    public void GoGate(LevelGate gate) { }
}
