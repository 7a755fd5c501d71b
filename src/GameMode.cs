/// <summary>
/// Names the game modes: tutorial, story, mini and special.
/// </summary>
[System.Serializable]
public enum GameMode
{
	Tutorial,
	StoryMode,
	MiniMode,
	SpecialMode
}
