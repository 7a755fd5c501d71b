using System;

/// <summary>
/// One form of a pet, reached when the pet gets to UnlockLevel; AttackKind is how that form
/// attacks (1 dash, 2 projectile, see PetBase).
/// </summary>
[Serializable]
public class PetSkin
{
    public int ID;
    public string Name;
    public string ImgName;
    public int UnlockLevel;
    public int AttackKind;
}
