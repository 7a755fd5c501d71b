using System;

/// <summary>
/// Something the player can own, by id: the base of the hero and weapon skins (and of the older
/// SMCharacterInfo).
/// </summary>
[Serializable]
public class SkinBaseInfo
{
    public int Id;
    public bool IsOwn;
}
