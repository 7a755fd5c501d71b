using System;
using System.Collections.Generic;

/// <summary>
/// The pet list: the base list in GPetData, and the player's copy saved with JsonUtility into
/// PrefData.OwnedPetData.
/// </summary>
[Serializable]
public class GListPetData
{
    public List<PetInfor> Datas = new List<PetInfor>();

    public PetInfor GetPetInfor(int id)
    {
        return Datas.Find(p => p.ID == id);
    }
}
