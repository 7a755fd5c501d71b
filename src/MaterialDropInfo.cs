using System;
using UnityEngine;

/// <summary>
/// One material drop of a boss (Boss.DropInfo): Count materials of rank Type, dropped with a
/// chance of DropRate percent.
/// </summary>
[Serializable]
public class MaterialDropInfo
{
    public MaterialType Type;
    public int Count;
    [Range(0, 100)]
    public int DropRate;
}
