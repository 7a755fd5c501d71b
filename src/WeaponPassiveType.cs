/// <summary>
/// Names weapon passive abilities with explicit, contiguous values from None at 0 to AmazingBoard
/// at 15.
/// </summary>
[System.Serializable]
public enum WeaponPassiveType
{
	None = 0,
	BasicOne = 1,
	TrinityPower = 2,
	SharpBlade = 3,
	Attacking = 4,
	BiggerOne = 5,
	GoldenBoomerang = 6,
	BurnItAll = 7,
	Freeze = 8,
	CritBoy = 9,
	GreedSword = 10,
	Warmog = 11,
	DeathScythe = 12,
	ChristmasGift = 13,
	BigHammer = 14,
	AmazingBoard = 15
}
