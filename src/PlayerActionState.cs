/// <summary>
/// Tracks player action states, from idling and jumping to landing, running and attacking.
/// </summary>
[System.Serializable]
public enum PlayerActionState
{
	IDLING = 0,
	JUMPINGUP = 1,
	JUMPINGDOWN = 2,
	LANDING = 3,
	RUNNING = 4,
	ATTACKING = 5
}
