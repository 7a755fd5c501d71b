/// <summary>
/// Holds the two E9Type values, UNSUMMON and SUMMON.
/// </summary>
[UnityEngine.SerializeField]
public enum E9Type
{
	UNSUMMON = 0,
	SUMMON = 1
}
