/// <summary>
/// Names sword skins with explicit values that skip numbers, ending at 28; values read from storage
/// must keep these numbers.
/// </summary>
public enum SwordSkin
{
	SWORD_S1_BASIC = 1,
	SWORD_S2_RUSTY = 2,
	SWORD_S3_RAPIER = 3,
	SWORD_S4_BROAD = 4,
	SWORD_S5_ASSASSIN = 5,
	SWORD_S6_BUMERANG = 6,
	SWORD_S7_FIRE = 7,
	SWORD_S10_ICE = 10,
	SWORD_S18_BLACKDOWN = 28
}
