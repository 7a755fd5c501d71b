/// <summary>
/// Tells right slots from left slots, with Right as zero.
/// </summary>
[System.Serializable]
public enum SlotInfo
{
	Right = 0,
	Left = 1
}
