/// <summary>
/// Tracks the game's overall phase, from the home screens to a win or loss.
/// </summary>
[System.Serializable]
public enum GameState
{
	HomeUIs,
	Playing,
	Pausing,
	GameOver,
	Reviving,
	WinGame
}
