/// <summary>
/// Lists the kinds of map decoration, from grass to back objects.
/// </summary>
[System.Serializable]
public enum MapDecoType
{
	Grass = 0,
	Tree = 1,
	RockDog = 2,
	Chest = 3,
	AdsTV = 4,
	DecoBackObj = 5
}
