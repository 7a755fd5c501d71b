/*
 * A data asset holding the pet list, created from the GameData menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PetData", menuName = "GameData/GPetData", order = 3)]
public class GPetData : ScriptableObject
{
    public GListPetData ListData = new GListPetData();
}
