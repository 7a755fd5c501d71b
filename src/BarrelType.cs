/// <summary>
/// Kind of breakable: a barrel wobbles when hit, a chest does not, and each has its own sound.
/// </summary>
[System.Serializable]
public enum BarrelType
{
    Barrel,
    Chest
}
