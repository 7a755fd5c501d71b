using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class CharacterSkin
{
    public int Id;
    public string Name;
    public bool IsOwn;
    public int Cost;
    public string ImageName;
    public bool IsDefaultSkin;
    public SMCurreny currency;
}
