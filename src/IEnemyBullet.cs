/// <summary>
/// Contract for enemy bullets that hit the player and can be removed.
/// </summary>
public interface IEnemyBullet
{
	void InpactOnPlayer();
	void DestroyMe();
}
