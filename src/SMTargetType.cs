/// <summary>
/// Picks a target: the character, GRUMMY_BEAR or another monster.
/// </summary>
[System.Serializable]
public enum SMTargetType
{
	CHARACTER = 0,
	GRUMMY_BEAR = 1,
	OTHER_MONSTER = 2
}
