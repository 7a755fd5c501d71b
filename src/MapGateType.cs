/// <summary>
/// Tells a finish gate from a level gate on the map.
/// </summary>
[System.Serializable]
public enum MapGateType
{
	Finish = 0,
	Level = 1
}
