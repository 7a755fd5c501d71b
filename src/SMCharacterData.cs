/*
 * Defines character entries: a ScriptableObject asset that holds them, a plain serializable
 * wrapper that looks them up, and each entry's ownership, cost and per-level damage table.
 */
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "SMCharacterData", menuName = "GameData/CharacterData", order = 2)]
public class SMCharacterData : ScriptableObject
{
    public SMCharacterInfo[] Characters;
}

[Serializable]
public class ListSMCharacterData
{
    public SMCharacterInfo[] Characters;

    public ListSMCharacterData(SMCharacterInfo[] characters)
    {
        Characters = characters;
    }

    /// <summary>
    /// Array.Find returns null when no character matches; the Id overload passes an equality test
    /// on Id.
    /// </summary>
    public SMCharacterInfo GetCharacter(Predicate<SMCharacterInfo> match)
    {
        return Array.Find(Characters, match);
    }

    public SMCharacterInfo GetCharacter(int id)
    {
        return GetCharacter(s => s.Id == id);
    }
}

[Serializable]
public class SMCharacterInfo : SkinBaseInfo
{
    public bool IsShow;
    public bool IsHideInfo;
    public SMEventType EventType;
    public int Cost;
    public SMCurreny currency;
    public bool IsDefaultCharacter;
    public int currentLevel;

    public CharacterLevelInfo[] levelInfo;

    /// <summary>
    /// Levels below 0 or above the table length give 0. Otherwise the entry whose level equals
    /// currentLevel is used: with levels 1 to 3 and currentLevel 2, the entry with level 2 supplies
    /// the damage. No match logs an error and returns 0.
    /// </summary>
    public int GetDamage()
    {
        if (currentLevel < 0 || currentLevel > levelInfo.Length)
        {
            return 0;
        }
        var levelEntry = Array.Find(levelInfo, i => i.level == currentLevel);
        if (levelEntry == null)
        {
            Debug.LogError("Null currentLevel : " + currentLevel);
            return 0;
        }

        return levelEntry.damage;
    }

    /// <summary>
    /// Copies only the IsOwn flag from the given character.
    /// </summary>
    public void Clone(SMCharacterInfo character)
    {
        IsOwn = character.IsOwn;
    }

    private void OnValidate()
    {
        for (int i = 0; i < levelInfo.Length; i++)
        {
            levelInfo[i].level = i + 1;
        }
    }
}

[Serializable]
[Obsolete]
public class CharacterLevelInfo
{
    public int level;
    public int damage;
}
