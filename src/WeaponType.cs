/// <summary>
/// Names the weapon categories Melee, Range and Special, with implicit values 0, 1 and 2.
/// </summary>
[System.Flags]
public enum WeaponType
{
	Melee,
	Range,
	Special
}
