/// <summary>
/// Lists the kinds of buff and debuff, with hex values 0 through 7.
/// </summary>
[System.Serializable]
public enum BuffDebuffType
{
	SLOW = 0x0,
	FREEZE = 0x1,
	BURN = 0x2,
	STUN = 0x3,
	SHIELD = 0x4,
	HEAL = 0x5,
	SPEED = 0x6,
	BLEEDING = 0x7
}
