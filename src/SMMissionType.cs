/// <summary>
/// Lists mission kinds: collection, kill, discovery and coin.
/// </summary>
[System.Serializable]
public enum SMMissionType
{
	Collection = 0,
	Kill = 1,
	Discovery = 2,
	Coin = 3
}
