using Sydelio.Common;

/// <summary>
/// The monster encyclopedia frame that Menu.ShowMonsterPediaPanel shows. The home button only says
/// "Coming Soon" instead of opening it, so the frame holds nothing but its close button.
/// </summary>
public class MonsterPediaPanel : MonoFrame
{
}
