/// <summary>
/// Names the zones with values 1 through 4; zero has no member.
/// </summary>
[System.Serializable]
public enum ZoneName
{
	Forest = 1,
	ForzenRiver = 2,
	IcyCave = 3,
	SandKingdom = 4
}
