using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class PetSkinsItem : UnityEngine.MonoBehaviour
{
    public PetSkin Data;
    public void UpdateStateButton(PetSkin skin, bool isOwn, bool flag, string name) { }
    public void SelectButton(bool selected) { }
}
