/// <summary>
/// Says who fired a bullet: an enemy, a boss or the player.
/// </summary>
public enum OwnerBulletType
{
	Enemy = 0,
	Boss = 1,
	Player = 2
}
