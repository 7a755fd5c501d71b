/// <summary>
/// Lists map kinds: normal, boss, three mini modes and Halloween.
/// </summary>
[System.Serializable]
public enum MapType
{
	NORMAL = 0,
	BOSS = 1,
	MINIMODE_DEFEND = 2,
	MINIMODE_MATRIX = 3,
	MINIMODE_JUMP = 4,
	HALLOWEEN = 5
}
