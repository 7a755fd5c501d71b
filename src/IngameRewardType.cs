/// <summary>
/// Lists in-game rewards: coins, three box tiers, HP potions and gifts.
/// </summary>
[System.Serializable]
public enum IngameRewardType
{
	Coin,
	WoodenBox,
	IronBox,
	GoldBox,
	HPPotion,
	Gift
}
