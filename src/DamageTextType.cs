/// <summary>
/// Tells normal, critical and passive damage text apart.
/// </summary>
public enum DamageTextType
{
	Normal = 0x0,
	Crit = 0x1,
	Passive = 0x2
}
