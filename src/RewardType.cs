/// <summary>
/// Lists reward kinds, from chests and eggs through multipliers.
/// </summary>
[System.Serializable]
public enum RewardType
{
	CHEST = 0,
	EGG = 1,
	MATERIAL = 2,
	COIN = 3,
	GEM = 4,
	SWORD = 5,
	MULTI_COIN = 6,
	MULTI_DROP_RATE_S = 7
}
