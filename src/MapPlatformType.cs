/// <summary>
/// Tells auto-hiding platforms from movable ones.
/// </summary>
[System.Serializable]
public enum MapPlatformType
{
	AutoHide = 0,
	Movable = 1
}
