using System;
using System.Collections.Generic;

/// <summary>
/// One hero with its levels and skins. The whole roster is saved as JSON into
/// PrefData.OwnedCharacterData, so every field here is player data once loaded.
/// </summary>
[Serializable]
public class CharacterInfor
{
    public int ID;
    public string Name;
    public bool IsShow;
    /// <summary>
    /// -1 means not owned; unlocking is the upgrade from -1 to level 0.
    /// </summary>
    public int currentLevel = -1;
    public List<CharacterLevelInfor> LevelInfors = new List<CharacterLevelInfor>();
    public List<CharacterSkin> ListSkin = new List<CharacterSkin>();
    public int CurrentSkinId = 1;

    public bool IsOwn
    {
        get { return currentLevel > -1; }
    }

    /// <summary>
    /// Null while the hero is not owned.
    /// </summary>
    public CharacterLevelInfor CurrentLevelInfor
    {
        get
        {
            if (currentLevel < 0 || currentLevel >= LevelInfors.Count)
            {
                return null;
            }

            return LevelInfors[currentLevel];
        }
    }

    /// <summary>
    /// Null at the top level.
    /// </summary>
    public CharacterLevelInfor NextLevelInfor
    {
        get
        {
            if (currentLevel + 1 < 0 || currentLevel + 1 >= LevelInfors.Count)
            {
                return null;
            }

            return LevelInfors[currentLevel + 1];
        }
    }

    /// <summary>
    /// Owns skin skinID and wears it; an id this hero has no skin for changes nothing.
    /// </summary>
    public void SaveSkin(int skinID)
    {
        var skin = ListSkin.Find(s => s.Id == skinID);
        if (skin == null)
        {
            return;
        }

        skin.IsOwn = true;
        CurrentSkinId = skinID;
    }
}
