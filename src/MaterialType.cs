/// <summary>
/// Grades materials S, A, B, C and P with values 1 through 5; zero has no member.
/// </summary>
[System.Serializable]
public enum MaterialType
{
	S = 1,
	A = 2,
	B = 3,
	C = 4,
	P = 5
}
