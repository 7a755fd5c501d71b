/// <summary>
/// Orders tutorial lessons: move, two attacks, jump, then end.
/// </summary>
public enum TutorialType
{
	Move = 0,
	Attack1 = 1,
	Attack2 = 2,
	Jump = 3,
	End = 4
}
