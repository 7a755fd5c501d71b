/// <summary>
/// Tells normal enemies from minibosses.
/// </summary>
[System.Serializable]
public enum EnemyType
{
	NORMAL = 0,
	MINIBOSS = 1
}
