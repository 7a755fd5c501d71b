/// <summary>
/// Names the boss event variants, Normal and Halloween.
/// </summary>
[System.Serializable]
public enum BossEventType
{
	Normal = 0,
	Halloween = 1
}
