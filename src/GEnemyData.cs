/*
 * Enemy stat table stored as an editor-created asset; lookups search Datas linearly and return the
 * stored entry itself, so SetMiniBoss on a result changes that entry.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[CreateAssetMenu(fileName = "EnemyData", menuName = "GameData/EnemyData", order = 2)]
public class GEnemyData : ScriptableObject
{
    public List<EnemyInfor> Datas = new List<EnemyInfor>();
    public EnemyInfor GetEnemy(string id)
    {
        if (Datas == null || Datas.Count == 0)
        {
            return null;
        }

        // Matches against SID, which puts E in front of ID: ID "12" is found by "E12", not by
        // "12".
        return Datas.Find(x => x.SID == id);
    }

    public EnemyInfor GetEnemy(int id)
    {
        if (Datas == null || Datas.Count == 0)
        {
            return null;
        }

        // Compares ID as text, so 12 matches "12" but not "012".
        return Datas.Find(x => x.ID == id.ToString());
    }
}

[Serializable]
public class EnemyInfor
{
    public string ID;
    public string Name;
    public string SID
    {
        get
        {
            return $"E{ID}";
        }
    }

    public int Hp;
    public int Damage;
    public int CoinValue;
    public int BossHP;
    public int BossDamage;
    public int BossCoinValue;

    public void SetMiniBoss()
    {
        this.Hp = BossHP;
        Damage = BossDamage;
        CoinValue = BossCoinValue;
    }
}
