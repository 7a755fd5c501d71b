/*
 * Holds the name tables for the game's Spine animations and effects: animation names, integer ids
 * listed under matching names, event names, particle name patterns and sword skin names. Every
 * member is a constant or a static field, so none of these classes needs an instance. Spine finds
 * animations and events by their exact string. A changed value here must therefore still match the
 * name stored in the skeleton data.
 */
using Spine.Unity;

/// <summary>
/// Const strings are copied into the code that uses them when it is compiled, so a changed value
/// reaches its users only once they are rebuilt with it.
/// </summary>
public class AnimationDefined
{
    public const string IDLE = "Idle_01";
    public const string RUN = "Run_01";
    public const string WALK = "Walk";
    public const string JUMP1 = "Jump_01";
    public const string JUMP11 = "Jump_11";
    public const string JUMP2 = "Jump_02";
    public const string JUMP12 = "Jump_12";
    public const string Dead01 = "Dead_01";
    public const string HIT = "Hit";
    public const string ACTION_S1_01 = "Action_S1_1";
    public const string ACTION_S1_02 = "Action_S1_2";
    public const string ACTION_S2_01 = "Action_S2_01";
    public const string ACTION_S2_02 = "Action_S2_02";
    public const string ACTION_S2_03 = "Action_S2_03";
    public const string ACTION_S3_01 = "Action_S3_02";
    public const string ACTION_S3_02 = "Action_S3_02";
    public const string ACTION_S4_01 = "Action_S4_01";
    public const string ACTION_S4_02 = "Action_S4_02";
    public const string ACTION_S5_01 = "Action_S5_01";
    public const string ACTION_S6_01 = "Action_S6_01";
    public const string ACTION_S6_02 = "Action_S6_02";
    public const string ACTION_S7_01 = "Action_S7_01";
    public const string ACTION_S9_01 = "Action_S9_01";
    public const string ACTION_S10_01 = "Action_S10_01";
    public const string ACTION_S14_01 = "Action_S14_02";
    public const string ACTION_S18_01 = "Action_S18_01";
    public const string ACTION_S20_01 = "Action_S20_01";
    public const string ACTION_S20_02 = "Action_S20_02";
    public const string ACTION_S21_01 = "Action_S21_01";
    public const string ACTION_S21_02 = "Action_S21_02";

    public const string ACTION_S22_01 = "Action_S22_01";
    public const string ACTION_S22_02 = "Action_S22_02";
    public const string ACTION11 = "Action_11";
    public const string ACTION12 = "Action_12";
    public const string ACTION13 = "Action_13";
    public const string ACTION05_01 = "Action_05_01";
    public const string ACTION06_01 = "Action_06_01";
    public const string GO_GATE = "Action_Out_02";

    /// <summary>
    /// These attack names per slot are static and writable, not const, and they start empty. They
    /// name no animation until something assigns them at runtime.
    /// </summary>
    public static string SLOT2ATTACK1 = "";
    public static string SLOT2ATTACK1CRIT = "";
    public static string SLOT2ATTACK2 = "";
    public static string SLOT2ATTACK3 = "";
    public static string SLOT2ATTACK3BONUS = "";
    public static string SLOT2ATTACK4 = "";

    /// <summary>
    /// Same six roles as the slot 2 set, kept separately for slot 1.
    /// </summary>
    public static string SLOT1ATTACK1 = "";
    public static string SLOT1ATTACK1CRIT = "";
    public static string SLOT1ATTACK2 = "";
    public static string SLOT1ATTACK3 = "";
    public static string SLOT1ATTACK3BONUS = "";
    public static string SLOT1ATTACK4 = "";
}

/// <summary>
/// Integer ids listed under the same names as several animations above. The values are not
/// consecutive: nothing uses 2, and JUMP11 and JUMP12 use 41 and 52. Any new entry must be checked
/// against all existing values to stay unique.
/// </summary>
public class AnimationTrackingDefined
{
    public const int IDLE = 0;
    public const int RUN = 1;
    public const int WALK = 3;
    public const int JUMP1 = 4;
    public const int JUMP11 = 41;
    public const int JUMP2 = 5;
    public const int JUMP12 = 52;
    public const int ACTION1 = 6;
    public const int ACTION2 = 7;
    public const int ACTION_S2 = 20;
    public const int ACTION_S2_01 = 21;
    public const int ACTION_S2_02 = 22;
    public const int ACTION_S2_03 = 23;
}

/// <summary>
/// Names of Spine events fired from inside animations; only the first group carries the SpineEvent
/// attribute. Some strings differ in form from their constant names; for example, ACTION_S9_OUT is
/// the zero-padded Action_S09_Out, so match on the string.
/// </summary>
public class AnimationEventDefined
{
    [SpineEvent] public const string ACTION_DAMAGE = "Action_Dame";
    [SpineEvent] public const string ACTION_OUT = "Action_Out";
    [SpineEvent] public const string SWORD_OUT = "Sword_Ef_Out";
    [SpineEvent] public const string ACTION_BLINK = "Action_Blink";
    [SpineEvent] public const string BOX_SHOT_ACTION = "Box_Shot_Action";
    [SpineEvent] public const string BOX_SHOT_OUT = "Box_Shot_Out";
    [SpineEvent] public const string JUMP_ACTION = "Jump_Action";
    [SpineEvent] public const string JUMP_MAX = "Jump_Max";
    [SpineEvent] public const string JUMP_OUT = "Jump_Out";
    [SpineEvent] public const string DASH_BEGIN = "Dash_Begin";
    public const string ACTION_S6_01_OUT = "Action_S6_Out";
    public const string ACTION_S9_OUT = "Action_S09_Out";
    public const string ACTION_S9_GO = "Action_S09_Action";
    public const string ACTION_S13_OUT = "Action_S13_Out";
    public const string ACTION_S14_OUT = "Action_S14_Out";
    public const string ACTION_S16_OUT = "Action_S16_Out";
}

/// <summary>
/// Composite format strings with one {0} slot; string.Format(ATTACK1_PARTICLE, "S1") gives
/// FX_S1_Attack_01. They are static rather than const, so they can be reassigned at runtime.
/// </summary>
public class ParticleDefined
{
    public static string ATTACK1_PARTICLE = "FX_{0}_Attack_01";
    public static string ATTACK2_PARTICLE = "FX_{0}_Attack_02";
    public static string ATTACK3_PARTICLE = "FX_{0}_Attack_03";
}

/// <summary>
/// Skin names for swords S1 to S19. From S18 on, the string switches to an HL prefix (SWORD_S18 is
/// Sword_HL1_Soul_Hunger), so the number in the constant and the number in the string differ there.
/// </summary>
public class SwordSkinDefined
{
    public const string SWORD_S1 = "Sword_S1_Basic";
    public const string SWORD_S2 = "Sword_S2_Rusty";
    public const string SWORD_S3 = "Sword_S3_Rapier";
    public const string SWORD_S4 = "Sword_S4_Broad";
    public const string SWORD_S5 = "Sword_S5_Assassin";
    public const string SWORD_S6 = "Sword_S6_Bumerang";
    public const string SWORD_S7 = "Sword_S7_Fire";
    public const string SWORD_S8 = "Sword_S8_Thirsting";
    public const string SWORD_S9 = "Sword_S9_Thirsting";
    public const string SWORD_S10 = "Sword_S10_Ice";
    public const string SWORD_S11 = "Sword_S11_Lightbane";
    public const string SWORD_S12 = "Sword_S12_Draughtbane";
    public const string SWORD_S13 = "Sword_S13_Storm_Breaker";
    public const string SWORD_S14 = "Sword_S14_Katana";
    public const string SWORD_S15 = "Sword_S15_Blinkstrike";
    public const string SWORD_S16 = "Sword_S16_Dragonfang";
    public const string SWORD_S17 = "Sword_S17_Gold_Reaver";
    public const string SWORD_S18 = "Sword_HL1_Soul_Hunger";
    public const string SWORD_S19 = "Sword_HL2_Vampire_Rapier";
}
