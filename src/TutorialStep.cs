/// <summary>
/// Orders the tutorial steps, from mailbox and bag through to Done.
/// </summary>
public enum TutorialStep
{
	DirectMailBox = 0,
	DirectBag = 1,
	CraftBommerang = 2,
	DirectSelectLevel11 = 3,
	Done = 4
}
