/// <summary>
/// Sets which targets a buff or debuff reaches, from the owner alone up to all, flying or ground
/// enemies.
/// </summary>
[System.Serializable]
public enum BuffDebuffScope
{
	OWNER_ONLY = 0,
	OWNER_ALLIES = 1,
	ALL_ENEMY = 2,
	FLY_ENEMY = 3,
	GROUND_ENEMY = 4
}
