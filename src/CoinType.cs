/// <summary>
/// Ranks coin tiers from bronze up to crystal, with values 0 through 4.
/// </summary>
[System.Serializable]
public enum CoinType
{
	BRONZE = 0x0,
	SILVER = 0x1,
	GOLD = 0x2,
	PLATINUM = 0x3,
	CRYSTAL = 0x4
}
