/// <summary>
/// Names character passive abilities, with None at zero as the default.
/// </summary>
[System.Serializable]
public enum CharacterPassiveType
{
	None = 0,
	MomentOfRage = 1,
	GuardiansRage = 2,
	EyeOnThePrize = 3,
	Kaching = 4,
	DoubleJump = 5,
	TimeCrit = 6,
	Sparkle = 7,
	Rise = 8,
	FrostyStrike = 9
}
