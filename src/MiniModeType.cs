/// <summary>
/// Lists the mini modes: defend, matrix and jump quest.
/// </summary>
[System.Serializable]
public enum MiniModeType
{
	DEFEND,
	MATRIX,
	JUMPQUEST
}
