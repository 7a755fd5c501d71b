using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class SpriteCache : UnityEngine.MonoBehaviour
{
    public Sprite GetCommonSprite(string name) { return default; }
    public Sprite GetPetSprite(string imgName) { return default; }
    public Sprite GetBossUISprite(string bossId) { return default; }
    public Sprite GetSwordSprite(int weaponId, int skinId) { return default; }
    public Sprite GetSwordSprite(string weaponId) { return default; }
    public Sprite GetAchievementIcon(string iconId) { return default; }
    public Sprite GetShopUISprite(string name) { return default; }
    public Sprite GetCharacterIconSprite(int characterId, int skinId) { return default; }
    public Sprite GetDropItemIcon(string id) { return default; }
    public Sprite GetEnemyIcon(string id) { return default; }
}
