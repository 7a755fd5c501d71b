/*
 * Declares serializable layout records for a map: enemy and gate placements, and platforms with
 * waypoints, duration, delay and DOTween ease and loop settings. The SMLoadMapData asset itself
 * has no fields.
 */
using System;
using DG.Tweening;
using UnityEngine;

[CreateAssetMenu(fileName = "SMLoadMapData", menuName = "MapData/SMLoadMapData", order = 1)]
public class SMLoadMapData : ScriptableObject
{
}

[Serializable]
public class MapEnemyInfo
{
    public int Id;
    public Vector3 Position;
}

[Serializable]
public class MapGateInfo
{
    public MapGateType Type;
    public Vector3 Position;
}

[Serializable]
public class MapPlatformInfo
{
    public MapPlatformType Type;
    public Vector3 Position;
    public Vector3[] Waypoints;
    public float Duration;
    public float Delay;
    public Ease EaseType;
    public LoopType LoopType;
}
