/// <summary>
/// Names zones with the power-of-two values 1, 2, 4 and 8, unlike ZoneName's 1 to 4.
/// </summary>
[System.Serializable]
public enum KindZone
{
	Forest = 1,
	FrozenRiver = 2,
	IcyCave = 4,
	SandKingdom = 8
}
