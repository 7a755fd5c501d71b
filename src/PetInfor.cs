using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class PetInfor
{
    public int ID;
    public string Name;
    public string Description;
    public string ImgName;
    public int currentLevel;
    public List<PetLevelInfor> LevelInfos;
    public PetLevelInfor CurrentLevelInfor { get; set; }
    public PetLevelInfor NextLevelInfor { get; set; }
    public MaterialCraftInfo MaterialNeedNext { get; set; }
    public int GetKindAttack { get; set; }
    public List<PetSkin> ListSkin;
    public PetSkin GetMaxSkinReach() { return default; }
    public bool IsOwnSkin(int skinId) { return default; }
    public bool IsOwn;
}
