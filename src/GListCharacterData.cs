using System;
using System.Collections.Generic;

/// <summary>
/// The hero roster: the base list in GCharacterData, and the player's copy saved with JsonUtility
/// into PrefData.OwnedCharacterData.
/// </summary>
[Serializable]
public class GListCharacterData
{
    public List<CharacterInfor> Datas = new List<CharacterInfor>();

    public CharacterInfor GetCharacter(int id)
    {
        return Datas.Find(c => c.ID == id);
    }
}
