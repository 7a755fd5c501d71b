/// <summary>
/// Tells small candy from big candy.
/// </summary>
public enum CandyType
{
	Small = 0,
	Big = 1
}
