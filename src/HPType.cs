/// <summary>
/// Tells apart the two HP kinds, NORMAL and MAXHP.
/// </summary>
[UnityEngine.SerializeField]
public enum HPType
{
	NORMAL = 0,
	MAXHP = 1
}
