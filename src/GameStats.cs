using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class GameStats : UnityEngine.MonoBehaviour
{
    public static GameStats instance;
    public void AddEnemy(EnemyInfor info) { }
    public int GetKillNumber(string enemyId) { return default; }
}
