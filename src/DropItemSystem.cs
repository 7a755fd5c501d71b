/*
 * Keeps a Drop record for every loot object in the drops list, and every spawn path goes through
 * Spawn, which places the object and gives it a random launch speed. Each frame, Update first
 * picks up untracked children, then moves each unlanded record with its own gravity and pays out
 * any record whose object is old enough and close enough to the player. The public drop methods
 * roll each chance with Utilities.GetDecision and turn reward settings, in-game rewards, boss info
 * and the material table into spawns. Pickup removes the record and recycles the object before
 * crediting GameManager or PlayerController by the record's type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The loot of the level: coins, materials, HP, candies and mini-mode items pop out where something
/// broke or died, fall to the ground under DropItemsTran, and are picked up when the hero reaches
/// them. Coins count toward the run's coins, materials go to PlayerController.collectedDropItems.
/// An object that another script puts under DropItemsTran (BigGold's small gold) is a one-coin drop.
/// </summary>
public class DropItemSystem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no check, so the component that awoke last is the one other code reaches.
    /// </summary>
    public static DropItemSystem Instance { get; private set; }

    [SerializeField] private GameObject coinPrefab;
    [SerializeField] private GameObject materialPrefab;
    [SerializeField] private GameObject hpPrefab;
    [SerializeField] private GameObject candyPrefab;
    [SerializeField] private GameObject miniModeItemPrefab;

    /// <summary>
    /// Subtracted from a drop's vertical speed every second of flight in Fall.
    /// </summary>
    [SerializeField] private float gravity = 25f;
    /// <summary>
    /// Measured from the drop's position to player.Center.
    /// </summary>
    [SerializeField] private float pickUpDistance = 1.2f;
    /// <summary>
    /// Seconds a drop must exist before it can be picked up, so loot spawned on the hero flies out
    /// before being collected.
    /// </summary>
    [SerializeField] private float pickUpDelay = 0.4f;
    /// <summary>
    /// Caps how many coin objects one SpawnCoin call makes; the total value is still paid in full.
    /// </summary>
    [SerializeField] private int maxCoinPieces = 8;

    /// <summary>
    /// Per-object state. Adopted objects start with zero velocity and landed false, so they fall
    /// straight down from rest.
    /// </summary>
    private class Drop
    {
        public GameObject obj;
        public DropItemType type;
        public int value;
        public MaterialInfor material;
        public Vector2 velocity;
        public bool landed;
        /// <summary>
        /// Seconds since the record was created; it keeps growing after landing.
        /// </summary>
        public float age;
    }

    private readonly List<Drop> drops = new List<Drop>();

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        var manager = GameManager.Instance;
        // Without a manager or drop parent, nothing moves, is adopted or is picked up this frame.
        if (!manager || !manager.DropItemsTran)
        {
            return;
        }
        AdoptDroppedObjects(manager.DropItemsTran);

        float dt = Time.deltaTime;
        var player = PlayerController.Instance;
        // The loop walks a copy, because the removal below and PickUp both change drops while it
        // runs.
        foreach (var drop in drops.ToList())
        {
            // A destroyed or inactive object loses its record. If it becomes active again under
            // DropItemsTran, it is adopted as a one-coin drop.
            if (drop.obj == null || !drop.obj.activeInHierarchy)
            {
                drops.Remove(drop);
                continue;
            }
            drop.age += dt;
            // Landed drops stop moving but stay pickable.
            if (!drop.landed)
            {
                Fall(drop, dt);
            }
            // Pickup needs all of these at once: the delay has passed, the player is alive, the
            // game state is Playing and the player is within range. Otherwise the drop just waits.
            if (drop.age >= pickUpDelay && player && !player.IsDead && manager.gameState == GameState.Playing &&
                Vector2.Distance(drop.obj.transform.position, player.Center) <= pickUpDistance)
            {
                PickUp(drop);
            }
        }
    }

    #region Drops

    /// <summary>
    /// A null setting drops nothing. Each item is rolled on its own with its Percent, so several or
    /// none can drop from one call.
    /// </summary>
    public void DropRewards(Vector3 position, RewardSetting setting)
    {
        if (setting == null)
        {
            return;
        }
        foreach (var item in setting.Items)
        {
            if (!Utilities.GetDecision(item.Percent))
            {
                continue;
            }
            switch (item.Type)
            {
                case DropItemType.COIN:
                    SpawnCoin(position, item.Value);
                    break;
                case DropItemType.HP:
                    Spawn(hpPrefab, position, DropItemType.HP, item.Value, null);
                    break;
                case DropItemType.MATERIAL:
                    // Here item.Value is the count of one random B-rank material.
                    SpawnMaterial(position, DataManager.instance.GetRandomBMaterial(item.Value, CurrentZone));
                    break;
                case DropItemType.MINIMODE_ITEM:
                    // Mini-mode items are spawned one object per unit, each worth 1.
                    for (int i = 0; i < item.Value; i++)
                    {
                        Spawn(miniModeItemPrefab, position, DropItemType.MINIMODE_ITEM, 1, null);
                    }
                    break;
                case DropItemType.CANDY:
                    SpawnCandy(position, item.Value);
                    break;
            }
        }
    }

    /// <summary>
    /// Coin and Gift drop coinValue coins, the boxes one material of their rank (wooden B, iron A,
    /// gold S) and the potion coinValue HP.
    /// </summary>
    public void DropIngameReward(IngameRewardType type, Vector3 position, int coinValue)
    {
        switch (type)
        {
            case IngameRewardType.Coin:
            case IngameRewardType.Gift:
                SpawnCoin(position, coinValue);
                break;
            case IngameRewardType.WoodenBox:
                // The box materials pass false, so boss-only materials never come out of boxes.
                SpawnMaterial(position, RandomMaterial(MaterialType.B, 1, false));
                break;
            case IngameRewardType.IronBox:
                SpawnMaterial(position, RandomMaterial(MaterialType.A, 1, false));
                break;
            case IngameRewardType.GoldBox:
                SpawnMaterial(position, RandomMaterial(MaterialType.S, 1, false));
                break;
            case IngameRewardType.HPPotion:
                Spawn(hpPrefab, position, DropItemType.HP, coinValue, null);
                break;
        }
    }

    /// <summary>
    /// The boss's DropInfo (each entry: Count materials of its rank with DropRate percent), then the
    /// materials the table gives to that enemy.
    /// </summary>
    public void DropMaterials(Boss boss)
    {
        Vector3 position = boss.transform.position;
        if (boss.DropInfo != null)
        {
            foreach (var drop in boss.DropInfo)
            {
                if (Utilities.GetDecision(drop.DropRate))
                {
                    // Boss DropInfo entries may yield boss materials, unlike boxes.
                    SpawnMaterial(position, RandomMaterial(drop.Type, drop.Count, true));
                }
            }
        }
        // Passing true lets the table's boss-only materials drop as well.
        DropTableMaterials(boss.info, position, true);
    }

    public void SpawnCoin(Boss boss, int coinValue)
    {
        SpawnCoin(boss.transform.position, coinValue);
    }

    /// <summary>
    /// Coins worth coinValue in all, in up to maxCoinPieces pieces.
    /// </summary>
    public void SpawnCoin(Vector3 position, int coinValue)
    {
        // Zero or negative values spawn nothing.
        if (coinValue <= 0)
        {
            return;
        }
        int pieces = Mathf.Min(coinValue, maxCoinPieces);
        for (int i = 0; i < pieces; i++)
        {
            // Splits the value as evenly as possible. For example, 20 coins with a cap of 8 give 8
            // pieces: 20 % 8 = 4, so four pieces are worth 3 and four are worth 2, totalling 20.
            // Five coins give five pieces of 1.
            int value = coinValue / pieces + (i < coinValue % pieces ? 1 : 0);
            Spawn(coinPrefab, position, DropItemType.COIN, value, null);
        }
    }

    public void SpawnCandy(Vector3 position, int amount)
    {
        // One candy object per unit, each worth 1; zero or a negative amount spawns none.
        for (int i = 0; i < amount; i++)
        {
            Spawn(candyPrefab, position, DropItemType.CANDY, 1, null);
        }
    }

    /// <summary>
    /// One coin for each bonus coin, whatever its kind.
    /// </summary>
    public void SpawnBonusCoin(Transform from, Dictionary<CoinType, int> coins)
    {
        foreach (var pair in coins)
        {
            for (int i = 0; i < pair.Value; i++)
            {
                // Every coin appears at the same point; their random launch speeds spread them.
                Spawn(coinPrefab, from.position, DropItemType.COIN, 1, null);
            }
        }
    }

    /// <summary>
    /// A killed enemy's coins and table materials, and in mini mode one mini-mode item.
    /// </summary>
    public void DropEnemyLoot(EnemyInfor info, Vector3 position)
    {
        SpawnCoin(position, info.CoinValue);
        // Passing false keeps boss-only table materials out of ordinary enemy loot.
        DropTableMaterials(info, position, false);
        if (GameManager.Instance.gameMode == GameMode.MiniMode)
        {
            Spawn(miniModeItemPrefab, position, DropItemType.MINIMODE_ITEM, 1, null);
        }
    }

    /// <summary>
    /// Removes every drop of the level.
    /// </summary>
    public void Clear()
    {
        // If DropItemsTran's children were left in place, the next Update would adopt them back as
        // one-coin drops.
        drops.Clear();
        if (GameManager.Instance && GameManager.Instance.DropItemsTran)
        {
            GameManager.Instance.DropItemsTran.ClearChilds();
        }
    }

    #endregion

    #region Private

    /// <summary>
    /// Never below 1, so a zone of 0 still allows zone-1 materials.
    /// </summary>
    private int CurrentZone => Mathf.Max(1, GameManager.Instance.CurrentZone);

    /// <summary>
    /// Each material the table gives to that enemy drops once with its DropRate percent; boss
    /// materials drop only from a boss.
    /// </summary>
    private void DropTableMaterials(EnemyInfor info, Vector3 position, bool fromBoss)
    {
        // A null info or an ID that is not a whole number skips the table. For example, ID "12"
        // matches materials whose EnemyID is 12.
        if (info == null || !int.TryParse(info.ID, out int enemyId))
        {
            return;
        }
        foreach (var material in DataManager.instance.MaterialBaseData.Datas)
        {
            if (material.EnemyID == enemyId && (fromBoss || !material.IsBossMaterial) &&
                Utilities.GetDecision(material.DropRate))
            {
                // Every table hit drops exactly one of that material, whatever its stored count.
                SpawnMaterial(position, material.CloneWithCount(1));
            }
        }
    }

    private MaterialInfor RandomMaterial(MaterialType type, int count, bool bossMaterials)
    {
        switch (type)
        {
            case MaterialType.S:
                return DataManager.instance.GetRandomSMaterial(count, CurrentZone, bossMaterials);
            case MaterialType.A:
                return DataManager.instance.GetRandomAMaterial(count, CurrentZone, bossMaterials);
            case MaterialType.B:
                return DataManager.instance.GetRandomBMaterial(count, CurrentZone, bossMaterials);
            default:
                // Other kinds pick uniformly among materials of that kind whose Zone is at or
                // below the current zone; boss-only ones are included only when bossMaterials is
                // true.
                var list = DataManager.instance.MaterialBaseData.GetListOfKind(type).FindAll(m => m.Zone <= CurrentZone && (bossMaterials || !m.IsBossMaterial));
                // With no candidates this returns null, which SpawnMaterial ignores.
                return list.Count > 0 ? list[Random.Range(0, list.Count)].CloneWithCount(count) : null;
        }
    }

    private void SpawnMaterial(Vector3 position, MaterialInfor material)
    {
        // Null or empty materials spawn nothing, so a failed random pick is silently skipped.
        if (material == null || material.Count <= 0)
        {
            return;
        }
        var obj = Spawn(materialPrefab, position, DropItemType.MATERIAL, material.Count, material);
        var icon = obj.GetComponent<SpriteRenderer>();
        if (icon)
        {
            // The icon is looked up by the material's Id, so one prefab serves every material.
            icon.sprite = Global.Instance.SpriteCache.GetDropItemIcon(material.Id);
        }
    }

    private GameObject Spawn(GameObject prefab, Vector3 position, DropItemType type, int value, MaterialInfor material)
    {
        var obj = prefab.Spawn(GameManager.Instance.DropItemsTran);
        // Spawns one unit above the given point, so loot starts clear of the ground.
        obj.transform.position = new Vector3(position.x, position.y + 1f, position.z);
        drops.Add(new Drop
        {
            obj = obj,
            type = type,
            value = value,
            material = material,
            velocity = new Vector2(Random.Range(-2.5f, 2.5f), Random.Range(6f, 9f))
        });
        return obj;
    }

    private void AdoptDroppedObjects(Transform root)
    {
        for (int i = 0; i < root.childCount; i++)
        {
            var child = root.GetChild(i).gameObject;
            if (child.activeInHierarchy && !drops.Any(d => d.obj == child))
            {
                // Anything under DropItemsTran that was not spawned here counts as one coin.
                drops.Add(new Drop { obj = child, type = DropItemType.COIN, value = 1 });
            }
        }
    }

    private void Fall(Drop drop, float dt)
    {
        var t = drop.obj.transform;
        // Speed is updated before position each frame. With gravity 25 and a frame of 1/30 s,
        // vertical speed falls by about 0.83 per frame, so a launch of 6 to 9 rises for roughly
        // 0.24 to 0.36 s.
        drop.velocity.y -= gravity * dt;
        Vector3 next = t.position + (Vector3)(drop.velocity * dt);
        // Sideways it stops at the edge of the ground.
        if (GameManager.Instance.GetGroundTop(next.x, t.position.y + 0.5f, 10f) == null)
        {
            next.x = t.position.x;
            drop.velocity.x = 0;
        }
        // The last argument grows with the distance the drop falls this frame, and never goes
        // below 0.2.
        float? ground = GameManager.Instance.GetGroundTop(next.x, t.position.y + 0.1f, Mathf.Max(0.2f, -drop.velocity.y * dt + 0.1f));
        // Landing is only checked while moving down, so a rising drop can pass upward through
        // ground. On landing, the drop is snapped to the ground top and stops moving.
        if (drop.velocity.y <= 0 && ground.HasValue && next.y <= ground.Value)
        {
            next.y = ground.Value;
            drop.landed = true;
        }
        t.position = next;
    }

    private void PickUp(Drop drop)
    {
        // The record is removed before crediting, so a drop can never pay out twice.
        drops.Remove(drop);
        drop.obj.Recycle();
        switch (drop.type)
        {
            case DropItemType.COIN:
                GameManager.Instance.AddCoin(drop.value);
                break;
            case DropItemType.MATERIAL:
                // Only records made by SpawnMaterial have a material. Adopted objects are COIN
                // records, so they never reach this branch.
                PlayerController.Instance.AddDropItem(drop.material);
                break;
            case DropItemType.HP:
                PlayerController.Instance.Heal(drop.value);
                break;
            case DropItemType.CANDY:
                GameManager.Instance.AddCandy(drop.value);
                break;
            case DropItemType.MINIMODE_ITEM:
                GameManager.Instance.AddMiniModeItem(drop.value);
                break;
        }
    }

    #endregion
}
