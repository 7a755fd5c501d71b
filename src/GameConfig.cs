/*
 * Holds game tuning values in a ScriptableObject asset made from the editor menu: serialized pack
 * toggles, plus constants and static values for resume countdown, revive timing and gem costs, and
 * special play limits.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "GameData/GameConfig", fileName = "GameConfig")]
public class GameConfig : ScriptableObject
{
    public const int StoryMapLevelBoss = 10;

    public bool SalePackEnable;
    public bool LimitedPackEnable;

    #region Pause
    public const int ResumeCountTime = 3;
    #endregion

    #region Revive
    public const float ReviveExpiredTime = 5f;
    public const int ReviveGemCost1 = 5;
    public const int ReviveGemCost2 = 15;
    #endregion
    #region Special info
    public static int SpecialGiveTicket = 1;
    public static int SpecialPurchaseTimesMax = 2;
    #endregion
}
