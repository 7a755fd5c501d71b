using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class PetLevelInfor
{
    public int HP;
    public int Dmg;
    public int CritPercent;
    public int DmgCrit;
    public int ExtraCharDmg;
    public int Cost;
    public float AttackRange;
    public float AttackRate;
}
