using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class PrefabCache : UnityEngine.MonoBehaviour
{
    public GameObject BleedingDebuff;
    public GameObject BurnDebuff;
    public GameObject IceDebuff;
    public GameObject DebugLogPanel;
    public GameObject EnemyDamageTextEffect;
    public GameObject EnemyDamageCritTextEffect;
    public GameObject EnemyDamagePassiveTextEffect;
    public GameObject OpenChestPopup;
    public GameObject RatePopup;
    public GameObject[] Backgrounds;
    public GameObject GetPrefab(GameObject[] list, string name) { return default; }
    public Material GetMaterialColor(int index) { return default; }
    public GameObject GetCharacterUI(int characterId, int skinId) { return default; }
    public void UpdateCharacterUI(Transform parent, int characterId, int skinId, Action onDone = null) { }
    public void UpdatePetUI(Transform parent, int petId, int skinId) { }
    public GameObject GetPetIngame(int petId, int skinId) { return default; }
}
