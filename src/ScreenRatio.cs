/// <summary>
/// Lists the supported screen aspect ratios, from 16:9 to 4:3.
/// </summary>
[System.Serializable]
public enum ScreenRatio
{
	Ratio16x9 = 0,
	Ratio18x9 = 1,
	Ratio19x9 = 2,
	Ratio4x3 = 3
}
