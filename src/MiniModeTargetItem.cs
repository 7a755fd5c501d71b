/// <summary>
/// Names three mini mode target item types, with values 0 through 2.
/// </summary>
[System.Serializable]
public enum MiniModeTargetItem
{
	TYPE1 = 0,
	TYPE2 = 1,
	TYPE3 = 2
}
