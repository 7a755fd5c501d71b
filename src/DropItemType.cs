/// <summary>
/// Lists the kinds of item a drop can be, from material to candy.
/// </summary>
[System.Serializable]
public enum DropItemType
{
	MATERIAL = 0,
	COIN = 1,
	HP = 2,
	MINIMODE_ITEM = 3,
	CANDY = 4
}
