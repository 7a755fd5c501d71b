/// <summary>
/// Names three in-game chest types, with values 0 through 2.
/// </summary>
[System.Serializable]
public enum InGameChestType
{
	Type1 = 0,
	Type2 = 1,
	Type3 = 2
}
