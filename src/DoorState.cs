/// <summary>
/// Holds a door's state, open or closed.
/// </summary>
[System.Serializable]
public enum DoorState
{
	Open = 0,
	Close = 1
}
