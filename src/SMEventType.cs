/// <summary>
/// Names the event themes: normal, Halloween and Xmas.
/// </summary>
[System.Serializable]
public enum SMEventType
{
	Normal = 0,
	Halloween = 1,
	Xmas = 2
}
