/// <summary>
/// Picks the inventory page: swords, heroes or pets.
/// </summary>
public enum InventoryPageType
{
	Sword = 0,
	Hero = 1,
	Pet = 2
}
