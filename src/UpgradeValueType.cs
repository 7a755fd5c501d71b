/// <summary>
/// Says what an upgrade value changes: radius, gold or health percent, or all enemies.
/// </summary>
[System.Serializable]
public enum UpgradeValueType
{
	None,
	Radius,
	GoldPercent,
	HealthPercent,
	AllEnemies
}
