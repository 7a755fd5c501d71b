using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// The hero of a run: the equipped hero with its two swords and pet. It runs, jumps (once more in the
/// air) and swings the sword of either slot, its x scale giving the way it faces; it stands on the
/// ground of the level and stops at its edges. Enemies, the boss and the boss's weapons hurt it on
/// contact; at 0 HP it dies and the revive offer opens. It goes through the level's gates and keeps
/// the materials picked up during the run.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance { get; private set; }

    public List<MaterialInfor> collectedDropItems = new List<MaterialInfor>();

    [SerializeField] private SkeletonAnimation _animation;
    [SerializeField] private BoxCollider2D swordCollider;
    [SerializeField] private GameObject petPrefab;
    [SerializeField] private Transform petFollowPoint;

    [Header("Moves")]
    [SerializeField] private float moveSpeed = 5f;
    [SerializeField] private float jumpVelocity = 12f;
    [SerializeField] private float gravity = 30f;
    [SerializeField] private int airJumps = 1;

    [Header("Fight")]
    [SerializeField] private float swingTime = 0.15f;
    [SerializeField] private float swingCooldown = 0.35f;
    [SerializeField] private float invulnerableTime = 1f;
    [SerializeField] private float reviveOfferDelay = 1f;

    private PetBase pet;
    private WeaponInfor sword1;
    private WeaponInfor sword2;
    private WeaponInfor activeSword;
    private float verticalVelocity;
    private bool grounded;
    private int airJumpsLeft;
    private float invulnerable;
    private float cooldown;
    private bool swinging;
    private bool goingThroughGate;

    public int MaxHP { get; private set; }
    public int HP { get; private set; }
    public bool IsDead { get; private set; }
    /// <summary>-1 left, 1 right, 0 standing.</summary>
    public int MoveDirection { get; private set; }
    /// <summary>True once the hero lost HP this run.</summary>
    public bool TookDamage { get; private set; }
    public Vector3 Center => transform.position + Vector3.up * 0.8f;

    #region Unity

    private void Awake()
    {
        Instance = this;
        gameObject.tag = "Player";
        gameObject.layer = LayerMask.NameToLayer("Character");
        // A circle keeps its bounds when the x scale turns the hero around.
        var body = GetComponent<Collider2D>() ?? gameObject.AddComponent<CircleCollider2D>();
        if (body is CircleCollider2D circle)
        {
            circle.radius = 0.8f;
            circle.offset = new Vector2(0f, 0.8f);
        }
        body.isTrigger = true;

        swordCollider.gameObject.layer = LayerMask.NameToLayer("Sword");
        swordCollider.isTrigger = false;
        swordCollider.gameObject.SetActive(false);
        petFollowPoint.localPosition = new Vector3(-1f, 2f, 0f);
    }

    private void Update()
    {
        float dt = Time.deltaTime;
        invulnerable = Mathf.Max(0f, invulnerable - dt);
        cooldown = Mathf.Max(0f, cooldown - dt);
        UpdateAnimation();
    }

    private void FixedUpdate()
    {
        if (IsDead || goingThroughGate || !GameManager.Instance || GameManager.Instance.gameState != GameState.Playing)
        {
            return;
        }
        float dt = Time.deltaTime;
        Vector3 position = transform.position;

        if (MoveDirection != 0)
        {
            float x = position.x + MoveDirection * moveSpeed * dt;
            if (GameManager.Instance.GetGroundTop(x, position.y + 0.5f, 50f) != null)
            {
                position.x = x;
            }
            else
            {
                // The edge of the ground stops the run.
                MoveDirection = 0;
            }
        }

        verticalVelocity -= gravity * dt;
        float nextY = position.y + verticalVelocity * dt;
        float? ground = verticalVelocity <= 0
            ? GameManager.Instance.GetGroundTop(position.x, position.y + 0.1f, Mathf.Max(0.2f, -verticalVelocity * dt + 0.1f))
            : null;
        if (ground.HasValue && nextY <= ground.Value)
        {
            nextY = ground.Value;
            verticalVelocity = 0f;
            grounded = true;
            airJumpsLeft = airJumps;
        }
        else
        {
            grounded = false;
        }
        position.y = nextY;
        transform.position = position;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        var gate = coll.GetComponent<LevelGate>();
        if (gate != null && (gate.Type == GateType.Finish || gate.Type == GateType.AutoTranferArea))
        {
            GoGate(gate);
            return;
        }
        TouchHarm(coll);
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        TouchHarm(coll);
    }

    #endregion

    #region Run

    /// <summary>
    /// Readies the hero for a new run at the position: the equipped hero's HP (its level's HP, 10 per
    /// PlayerMaxHPTimes and both swords' ExtraHP, as the equipment panel shows), the two swords and
    /// the pet, spawned under petParent.
    /// </summary>
    public void Setup(Vector3 position, Transform petParent)
    {
        StopAllCoroutines();
        DataManager.instance.LoadCurrentSwords();
        sword1 = DataManager.instance.CurrentSword1;
        sword2 = DataManager.instance.CurrentSword2;
        activeSword = sword1;

        var hero = DataManager.instance.GetCharacter(PrefData.CurrentCharacter);
        MaxHP = Mathf.Max(1, (hero?.CurrentLevelInfor?.HP ?? 0) + 10 * PrefData.PlayerMaxHPTimes + ExtraHP(sword1) + ExtraHP(sword2));
        HP = MaxHP;
        IsDead = false;
        TookDamage = false;
        collectedDropItems.Clear();

        MoveDirection = 0;
        verticalVelocity = 0f;
        grounded = true;
        airJumpsLeft = airJumps;
        invulnerable = 0f;
        cooldown = 0f;
        swinging = false;
        goingThroughGate = false;
        swordCollider.gameObject.SetActive(false);
        transform.position = position;
        transform.localScale = Vector3.one;

        SpawnPet(petParent);
    }

    public WeaponInfor GetCharacterSword()
    {
        return activeSword ?? sword1;
    }

    /// <summary>
    /// Whether the sword of slot 1 or 2 is owned and can be swung.
    /// </summary>
    public bool HasSword(int slot)
    {
        var sword = slot == 1 ? sword1 : sword2;
        return sword != null && sword.IsOwn;
    }

    public void SetMove(int direction)
    {
        MoveDirection = direction;
        if (direction != 0)
        {
            transform.localScale = new Vector3(direction, 1f, 1f);
        }
    }

    public void Jump()
    {
        if (grounded)
        {
            PrefData.PlayerJumpTimes++;
        }
        else if (airJumpsLeft > 0)
        {
            airJumpsLeft--;
            PrefData.PlayerAirJumpTimes++;
        }
        else
        {
            return;
        }
        verticalVelocity = jumpVelocity;
        grounded = false;
    }

    /// <summary>
    /// Swings the sword of slot 1 or 2: its hit box, as wide as the sword's range, is out in front for
    /// swingTime seconds, then the next swing waits swingCooldown.
    /// </summary>
    public void Attack(int slot)
    {
        if (swinging || cooldown > 0f || !HasSword(slot))
        {
            return;
        }
        activeSword = slot == 1 ? sword1 : sword2;
        StartCoroutine(Swing(activeSword));
    }

    private IEnumerator Swing(WeaponInfor sword)
    {
        swinging = true;
        float range = Mathf.Max(1f, sword.AttackRange);
        swordCollider.size = new Vector2(range, 1.5f);
        var hitBox = swordCollider.transform;
        hitBox.localPosition = new Vector3(0.5f + range / 2f, 1f, 0f);
        // Turned with the hero so that its world size stays positive.
        hitBox.localScale = new Vector3(transform.localScale.x, 1f, 1f);
        hitBox.gameObject.SetActive(true);
        yield return new WaitForSeconds(swingTime);
        hitBox.gameObject.SetActive(false);
        swinging = false;
        cooldown = swingCooldown;
    }

    /// <summary>
    /// A finish gate ends the level; another gate takes the hero to its _nextGate, in the next section.
    /// </summary>
    public void GoGate(LevelGate gate)
    {
        if (gate == null || IsDead || goingThroughGate || GameManager.Instance.gameState != GameState.Playing)
        {
            return;
        }
        if (gate.Type == GateType.Finish)
        {
            MoveDirection = 0;
            GameManager.Instance.FinishLevel();
            return;
        }
        if (gate._nextGate == null || gate._nextGate == gate)
        {
            return;
        }
        StartCoroutine(GoThrough(gate));
    }

    private IEnumerator GoThrough(LevelGate gate)
    {
        goingThroughGate = true;
        MoveDirection = 0;
        transform.DOMove(new Vector3(gate.transform.position.x, transform.position.y, transform.position.z), 0.3f);
        yield return new WaitForSeconds(0.3f);
        transform.DOKill();

        var next = gate._nextGate;
        GameManager.Instance.EnterSection(next.transform);
        float x = next.transform.position.x;
        float y = GameManager.Instance.GetGroundTop(x, next.transform.position.y + 1f, 50f) ?? next.transform.position.y;
        transform.position = new Vector3(x, y, transform.position.z);
        verticalVelocity = 0f;
        if (pet && pet.Active)
        {
            pet.DoTeleport(petFollowPoint.position);
        }
        goingThroughGate = false;
    }

    #endregion

    #region HP

    public void TakeDamage(int damage)
    {
        if (IsDead || damage <= 0 || invulnerable > 0f || GameManager.Instance.gameState != GameState.Playing)
        {
            return;
        }
        TookDamage = true;
        invulnerable = invulnerableTime;
        // The developer cheat keeps the hero's HP.
        if (PrefData.ImmortalMode)
        {
            return;
        }
        HP = Mathf.Max(0, HP - damage);
        if (HP == 0)
        {
            Die();
        }
    }

    public void Heal(int hp)
    {
        if (!IsDead && hp > 0)
        {
            HP = Mathf.Min(MaxHP, HP + hp);
        }
    }

    /// <summary>
    /// Back to life with hpPercent of the max HP; with the effect, it shows and the hero cannot be
    /// hurt for a moment.
    /// </summary>
    public void Revive(int hpPercent, bool withEffect)
    {
        StopAllCoroutines();
        HP = Mathf.Clamp(MaxHP * hpPercent / 100, 1, MaxHP);
        IsDead = false;
        verticalVelocity = 0f;
        if (withEffect)
        {
            invulnerable = invulnerableTime * 2f;
            EffectManager.Instance.ShowAppearEffect(transform.position);
        }
    }

    private void Die()
    {
        IsDead = true;
        MoveDirection = 0;
        swinging = false;
        swordCollider.gameObject.SetActive(false);
        StopAllCoroutines();
        StartCoroutine(OfferRevive());
    }

    /// <summary>
    /// A run offers two revives (5 gems, then 15); the third death ends it.
    /// </summary>
    private IEnumerator OfferRevive()
    {
        yield return new WaitForSeconds(reviveOfferDelay);
        if (StaticParam.CountRevive >= 2)
        {
            MenuEndGame.Instance.ShowGameOverPanel();
        }
        else
        {
            MenuEndGame.Instance.ShowGameRevivePanel();
        }
    }

    /// <summary>
    /// An enemy's or the boss's body hurts by its damage, a thrown boss weapon by its own.
    /// </summary>
    private void TouchHarm(Collider2D coll)
    {
        if (IsDead)
        {
            return;
        }
        var enemy = coll.GetComponent<Enemy>();
        if (enemy != null)
        {
            if (!enemy.IsDead && enemy.Info != null)
            {
                TakeDamage(enemy.Info.Damage);
            }
            return;
        }
        var boss = coll.GetComponent<Boss>();
        if (boss != null)
        {
            if (!boss.IsDead && boss.info != null)
            {
                TakeDamage(boss.info.Damage);
            }
            return;
        }
        var weapon = coll.GetComponent<BossWeapon>();
        if (weapon != null)
        {
            TakeDamage(weapon.Damage);
        }
    }

    #endregion

    #region Loot

    public void AddDropItem(MaterialInfor material)
    {
        var owned = collectedDropItems.Find(m => m.Id == material.Id);
        if (owned != null)
        {
            owned.Count += material.Count;
        }
        else
        {
            collectedDropItems.Add(material.CloneWithCount(material.Count));
        }
    }

    #endregion

    #region Private

    private static int ExtraHP(WeaponInfor sword)
    {
        return sword?.GetCurrentLevelInfor()?.ExtraHP ?? 0;
    }

    private void SpawnPet(Transform parent)
    {
        pet = null;
        if (PrefData.CurrentPetID == 0)
        {
            return;
        }
        var info = DataManager.instance.UserPetData.GetPetInfor(PrefData.CurrentPetID);
        if (info == null || !info.IsOwn)
        {
            return;
        }
        pet = petPrefab.Spawn(parent).GetComponent<PetBase>();
        pet.TargetFollow = petFollowPoint;
        pet.TargetBeAttacked = null;
        pet.AllowableAttacking = true;
        pet.GetComponent<SmoothFollow>().Target = petFollowPoint;
    }

    private void UpdateAnimation()
    {
        if (!_animation)
        {
            return;
        }
        string name = IsDead ? "Dead_01"
            : swinging ? "Attack_01"
            : !grounded ? "Jump_01"
            : MoveDirection != 0 ? "Run_01"
            : "Idle_01";
        _animation.SetAnimation(name, 1f, !IsDead && !swinging);
    }

    #endregion
}
