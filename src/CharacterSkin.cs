using System;

/// <summary>
/// One skin of a hero, bought with Cost of currency unless it is the default skin.
/// </summary>
[Serializable]
public class CharacterSkin : SkinBaseInfo
{
    public string Name;
    public int Cost;
    public SMCurreny currency;
    public string ImageName;
    public bool IsDefaultSkin;
}
