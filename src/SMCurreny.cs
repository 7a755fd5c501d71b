/// <summary>
/// Lists currency kinds, from Coin to IAP, with hex values 0 through 8.
/// </summary>
[System.Serializable]
public enum SMCurreny
{
	Coin = 0x0,
	Diamond = 0x1,
	WSpells = 0x2,
	CSpells = 0x3,
	PSpells = 0x4,
	HCandy = 0x5,
	XCandy = 0x6,
	Ticket = 0x7,
	IAP = 0x8
}
