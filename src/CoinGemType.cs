/// <summary>
/// Tells coins from gems, each with a matching ads-sourced variant.
/// </summary>
[System.Serializable]
public enum CoinGemType
{
	Coin = 0,
	Gem = 1,
	CoinAds = 2,
	GemAds = 3
}
