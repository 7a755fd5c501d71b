/// <summary>
/// Contract for enemies that play a hit effect.
/// </summary>
public interface IEnemy
{
	void TakeHitEffect();
}
