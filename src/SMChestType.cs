/// <summary>
/// Ranks chest types from free to epic, plus a mini mode reward.
/// </summary>
[System.Serializable]
public enum SMChestType
{
	Free,
	Normal,
	Rare,
	Epic,
	MiniModeReward
}
