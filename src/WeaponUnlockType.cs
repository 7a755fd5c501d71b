/// <summary>
/// Says how a weapon unlocks: by zone or event, or is shown as coming soon.
/// </summary>
[System.Serializable]
public enum WeaponUnlockType
{
	Zone = 0,
	Event = 1,
	ComingSoon = 2
}
