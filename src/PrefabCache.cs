using System;
using UnityEngine;

/// <summary>
/// The prefabs the game spawns: effects, popups and backgrounds, and the hero and pet models looked
/// up by id and skin ("character_&lt;id&gt;_&lt;skin&gt;", "pet_&lt;id&gt;_&lt;skin&gt;").
/// </summary>
public class PrefabCache : MonoBehaviour
{
    public GameObject BleedingDebuff;
    public GameObject BurnDebuff;
    public GameObject IceDebuff;
    public GameObject DebugLogPanel;
    public GameObject EnemyDamageTextEffect;
    public GameObject EnemyDamageCritTextEffect;
    public GameObject EnemyDamagePassiveTextEffect;
    public GameObject OpenChestPopup;
    public GameObject RatePopup;
    public GameObject[] Backgrounds;

    [SerializeField] private GameObject[] characterUIs;
    [SerializeField] private GameObject[] petUIs;
    [SerializeField] private GameObject[] petIngames;
    [SerializeField] private Material normalMaterial;
    [SerializeField] private Material grayMaterial;

    /// <summary>The prefab of that name in the list, or null.</summary>
    public GameObject GetPrefab(GameObject[] list, string name)
    {
        if (list == null)
        {
            return null;
        }
        foreach (GameObject prefab in list)
        {
            if (prefab != null && prefab.name == name)
            {
                return prefab;
            }
        }
        return null;
    }

    /// <summary>0: the normal material, 1: the grey one (locked stars and levels).</summary>
    public Material GetMaterialColor(int index)
    {
        return index == 0 ? normalMaterial : grayMaterial;
    }

    public GameObject GetCharacterUI(int characterId, int skinId)
    {
        return GetPrefab(characterUIs, $"character_{characterId}_{skinId}");
    }

    /// <summary>Replaces the model under parent with the hero in that skin, then calls onDone.</summary>
    public void UpdateCharacterUI(Transform parent, int characterId, int skinId, Action onDone = null)
    {
        ShowModel(parent, GetCharacterUI(characterId, skinId));
        onDone?.Invoke();
    }

    /// <summary>Replaces the model under parent with the pet in that skin.</summary>
    public void UpdatePetUI(Transform parent, int petId, int skinId)
    {
        ShowModel(parent, GetPrefab(petUIs, $"pet_{petId}_{skinId}"));
    }

    public GameObject GetPetIngame(int petId, int skinId)
    {
        return GetPrefab(petIngames, $"pet_{petId}_{skinId}");
    }

    private static void ShowModel(Transform parent, GameObject prefab)
    {
        parent.ClearChilds();
        if (prefab == null)
        {
            return;
        }
        GameObject model = prefab.Spawn(parent, Vector3.zero);
        model.transform.localScale = Vector3.one;
    }
}
