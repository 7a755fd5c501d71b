using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class GListPetData
{
    public List<PetInfor> Datas;
    public PetInfor GetPetInfor(int id) { return default; }
}
