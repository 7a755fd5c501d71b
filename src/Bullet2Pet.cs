using UnityEngine;
using DG.Tweening;

/// <summary>
/// Projectile that tweens to a target, runs a callback, then deactivates for reuse.
/// </summary>
public class Bullet2Pet : MonoBehaviour
{
	bool allowableMove;
	Transform Target;
	float durationMoveToTarget;
	System.Action OnFinishMove;

	public void SetupData(Transform target, bool allow, float duration, System.Action onFinishMove)
	{
		Target = target;
		allowableMove = allow;
		durationMoveToTarget = duration;
		OnFinishMove = onFinishMove;
		OnAttack();
	}

	/// <summary>
	/// Reactivated before it arrived, it replays the move with the stored data.
	/// </summary>
	void OnEnable()
	{
		OnAttack();
	}

	void OnAttack()
	{
		if (!allowableMove || Target == null) return;
		// Move
		transform.DOMove(Target.position, durationMoveToTarget).OnComplete(() =>
		{
			// On arrival the flag clears, the callback runs and the projectile is hidden.
			allowableMove = false;
			OnFinishMove?.Invoke();
			gameObject.SetActive(false);
		});
	}
}
