/// <summary>
/// Lists boss states, including three idle actions, hit, running, dead, attacking, throw, dance and
/// ACTON.
/// </summary>
[System.Serializable]
public enum BossState
{
	IDLE = 0,
	IDLE_ACTION1 = 1,
	IDLE_ACTION2 = 2,
	IDLE_ACTION3 = 3,
	HIT = 4,
	RUNNING = 5,
	DEAD = 6,
	ATTACKING = 7,
	THROW = 8,
	DANCE = 9,
	ACTON = 10
}
