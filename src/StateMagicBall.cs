/// <summary>
/// Orders a magic ball's phases: prepare, rotate, then attack.
/// </summary>
public enum StateMagicBall
{
	Prepare = 0,
	Rotate = 1,
	Attack = 2
}
