/*
 * A data asset holding the character list, created from the editor's GameData menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CharacterData", menuName = "GameData/GCharacterData", order = 2)]
public class GCharacterData : ScriptableObject
{
    public GListCharacterData ListData = new GListCharacterData();
}
