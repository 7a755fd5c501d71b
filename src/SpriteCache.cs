using UnityEngine;

/// <summary>
/// The sprites the UI looks up by name or id. A sprite not in its list is loaded from
/// Resources/Sprites/&lt;group&gt;/&lt;name&gt;.
/// </summary>
public class SpriteCache : MonoBehaviour
{
    [SerializeField] private Sprite[] commonSprites;
    [SerializeField] private Sprite[] petSprites;
    [SerializeField] private Sprite[] bossUISprites;
    [SerializeField] private Sprite[] swordSprites;
    [SerializeField] private Sprite[] achievementIcons;
    [SerializeField] private Sprite[] shopUISprites;
    [SerializeField] private Sprite[] characterIcons;
    [SerializeField] private Sprite[] dropItemIcons;
    [SerializeField] private Sprite[] enemyIcons;

    public Sprite GetCommonSprite(string name)
    {
        return Find(commonSprites, "Common", name);
    }

    public Sprite GetPetSprite(string imgName)
    {
        return Find(petSprites, "Pets", imgName);
    }

    public Sprite GetBossUISprite(string bossId)
    {
        return Find(bossUISprites, "Bosses", bossId);
    }

    /// <summary>The icon of a sword in one of its skins: "sword_&lt;id&gt;_&lt;skin&gt;".</summary>
    public Sprite GetSwordSprite(int weaponId, int skinId)
    {
        return Find(swordSprites, "Swords", $"sword_{weaponId}_{skinId}");
    }

    /// <summary>The icon of a sword by its string id, in the skin it is shown with.</summary>
    public Sprite GetSwordSprite(string weaponId)
    {
        WeaponInfor weapon = DataManager.instance != null && DataManager.instance.UserWeaponData != null
            ? DataManager.instance.UserWeaponData.Datas.Find(w => w.Id == weaponId)
            : null;
        return weapon != null ? GetSwordSprite(weapon.n_Id, weapon.CurrentSkinId) : Find(swordSprites, "Swords", weaponId);
    }

    public Sprite GetAchievementIcon(string iconId)
    {
        return Find(achievementIcons, "Achievements", iconId);
    }

    public Sprite GetShopUISprite(string name)
    {
        return Find(shopUISprites, "Shop", name);
    }

    /// <summary>The icon of a hero in one of its skins: "character_&lt;id&gt;_&lt;skin&gt;".</summary>
    public Sprite GetCharacterIconSprite(int characterId, int skinId)
    {
        return Find(characterIcons, "Characters", $"character_{characterId}_{skinId}");
    }

    public Sprite GetDropItemIcon(string id)
    {
        return Find(dropItemIcons, "DropItems", id);
    }

    public Sprite GetEnemyIcon(string id)
    {
        return Find(enemyIcons, "Enemies", id);
    }

    private static Sprite Find(Sprite[] list, string group, string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        if (list != null)
        {
            foreach (Sprite sprite in list)
            {
                if (sprite != null && sprite.name == name)
                {
                    return sprite;
                }
            }
        }
        return Resources.Load<Sprite>($"Sprites/{group}/{name}");
    }
}
