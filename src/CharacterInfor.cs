using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class CharacterInfor
{
    public int ID;
    public string Name;
    public int currentLevel;
    public List<CharacterLevelInfor> LevelInfors;
    public CharacterLevelInfor CurrentLevelInfor { get; set; }
    public List<CharacterSkin> ListSkin;
    public int CurrentSkinId;
    public CharacterLevelInfor NextLevelInfor { get; set; }
    public bool IsOwn;
    public bool IsShow;
    public void SaveSkin(int skinID) { }
}
