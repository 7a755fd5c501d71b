/*
 * Camera follow smoothing for each axis, kept in an asset created from the InGameSetting editor
 * menu.
 */
using UnityEngine;
using System;

[CreateAssetMenu(fileName = "SettingData", menuName = "InGameSetting/SettingData", order = 0)]
public class GameSettingData : ScriptableObject
{
    public CameraSetting CamSetting;
}

[Serializable]
public class CameraSetting
{
    public float FollowXSmoothness;
    public float FollowYSmoothness;
}
