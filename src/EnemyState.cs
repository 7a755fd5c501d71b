/// <summary>
/// Lists enemy states, from idle and jump through to ACTON.
/// </summary>
[System.Serializable]
public enum EnemyState
{
	IDLE = 0,
	JUMP = 1,
	MOVE = 2,
	GROW = 3,
	THROW = 4,
	DANCE = 5,
	ACTON = 6
}
