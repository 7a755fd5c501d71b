using System.Collections;
using Sydelio.Common;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// A map enemy: it walks at the hero once the hero comes within sight, hurts the hero by touching
/// (PlayerController reads Info.Damage), takes sword, skill, pet and debuff damage with damage
/// numbers, freezes, and on death drops its coins and materials and counts as a kill.
/// On a boss's object it is only the body that the debuffs and the pet reach: damage goes to the
/// Boss and freezing stops the boss's animation.
/// </summary>
public class Enemy : MonoBehaviour, IEnemy
{
    public EnemyTypeID id;
    public EnemyType type;
    public EnemyState State;

    [SerializeField] private SkeletonAnimation _animation;
    [SerializeField] private float speed = 1.5f;
    [SerializeField] private float sightRange = 8f;
    [SerializeField] private float deathDelay = 0.5f;

    private Boss boss;
    private Collider2D body;
    private EnemyInfor info;
    private float currentHp;
    private int hitsTaken;
    private bool isDead;
    private bool frozen;

    public EnemyInfor Info => boss ? boss.info : info;
    public bool IsDead => boss ? boss.IsDead : isDead;

    #region Unity

    private void Awake()
    {
        boss = GetComponent<Boss>();
        if (boss)
        {
            return;
        }
        gameObject.layer = LayerMask.NameToLayer("Enemy");
        body = GetComponent<Collider2D>();
        if (body == null)
        {
            var box = gameObject.AddComponent<BoxCollider2D>();
            box.size = new Vector2(1f, 1.5f);
            box.offset = new Vector2(0f, 0.75f);
            body = box;
        }
        body.isTrigger = true;
    }

    private void OnEnable()
    {
        if (boss)
        {
            return;
        }
        // A copy, so that a mini boss's stats do not change the shared table entry.
        info = ObjectCopier.Clone(DataManager.instance.GetEnemyInfor(id));
        if (type == EnemyType.MINIBOSS)
        {
            info.SetMiniBoss();
        }
        currentHp = info.Hp;
        hitsTaken = 0;
        isDead = false;
        frozen = false;
        body.enabled = true;
        SetState(EnemyState.IDLE);
    }

    private void Update()
    {
        if (boss || isDead || frozen || !GameManager.Instance || GameManager.Instance.gameState != GameState.Playing)
        {
            return;
        }
        var player = PlayerController.Instance;
        if (!player || player.IsDead)
        {
            SetState(EnemyState.IDLE);
            return;
        }

        float dx = player.transform.position.x - transform.position.x;
        if (Mathf.Abs(dx) > sightRange || Mathf.Abs(dx) < 0.3f)
        {
            SetState(EnemyState.IDLE);
            return;
        }

        float x = transform.position.x + Mathf.Sign(dx) * speed * Time.deltaTime;
        // It stays on its own ground: it stops at the edge rather than walk off.
        if (GameManager.Instance.GetGroundTop(x, transform.position.y + 0.5f, 1f) == null)
        {
            SetState(EnemyState.IDLE);
            return;
        }
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
        if (_animation)
        {
            _animation.skeleton.flipX = dx < 0;
        }
        SetState(EnemyState.MOVE);
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (boss || isDead)
        {
            return;
        }
        if (coll.gameObject.CompareLayer("Sword"))
        {
            TriggerSword(true);
        }
        else if (coll.gameObject.CompareLayer("SkillItems"))
        {
            if (coll.CompareTag("FireSkill"))
            {
                TriggerSword(true);
            }
        }
        else if (coll.gameObject.CompareLayer("SwordEffectSkill"))
        {
            TriggerSword(false);
        }
    }

    #endregion

    #region Damage

    /// <summary>
    /// A sword or skill hit: reports the contact (weapon debuffs and passives hear it), then takes
    /// the weapon's damage. Weapon 15 only reports the contact of a direct hit, as on a boss.
    /// </summary>
    private void TriggerSword(bool direct)
    {
        WeaponInfor weapon = PlayerController.Instance.GetCharacterSword();
        EventDispatcher.Dispatch(EventID.OnTouchedEnemy, new object[] { this, Time.time, weapon.n_Id });
        if (direct && weapon.n_Id == 15)
        {
            return;
        }

        TakeHitEffect();
        if (direct && SoundManager.instance)
        {
            SoundManager.instance.PlaySE(SoundManager.instance.GetRandomHit());
        }
        float damage = Singleton<SpecCharacterManager>.Instance.GetDmgWeapon(weapon, true);
        var numbers = Singleton<SpecCharacterManager>.Instance.GetArrayDmgAndCritWeapon(weapon);
        ApplyDamage(damage, numbers.Item1, numbers.Item2);
    }

    /// <summary>
    /// Damage from outside the sword triggers (pet, debuffs), shown as one normal number.
    /// </summary>
    public void TakeDamage(float damage)
    {
        if (boss)
        {
            if (!boss.IsDead)
            {
                boss.TakeDamage(damage);
            }
            return;
        }
        if (isDead)
        {
            return;
        }
        ApplyDamage(damage, new[] { damage }, new[] { DamageTextType.Normal });
    }

    private void ApplyDamage(float damage, float[] numbers, DamageTextType[] types)
    {
        hitsTaken++;
        currentHp -= damage;
        TextDamageController.instance.ShowDamage(numbers, types, transform, new Vector3(2f, 2f, 1f));
        if (currentHp <= 0)
        {
            currentHp = 0;
            Die();
        }
    }

    public void TakeHitEffect()
    {
        Vector3 position = transform.position + Vector3.up;
        EffectManager.Instance.ShowHitEffect(position);
        EffectManager.Instance.ShowHitBloodEffect(position,
            new Vector3(PlayerController.Instance.transform.localScale.x > 0 ? 1 : -1, 1, 1));
    }

    /// <summary>
    /// Freeze, burn and bleeding reuse the component already on the enemy and restart it with the
    /// new values; the other kinds do nothing to an enemy.
    /// </summary>
    public void TakeDebuff(BuffDebuffInfor debuff)
    {
        if (boss)
        {
            boss.TakeDebuff(debuff);
            return;
        }
        switch (debuff.Type)
        {
            case BuffDebuffType.FREEZE:
                (GetComponent<FreezeDebuff>() ?? gameObject.AddComponent<FreezeDebuff>()).SetInfor(debuff.Duration);
                break;
            case BuffDebuffType.BURN:
                (GetComponent<BurnDebuff>() ?? gameObject.AddComponent<BurnDebuff>()).SetInfor(debuff.Duration, debuff.Rate, debuff.BValue);
                break;
            case BuffDebuffType.BLEEDING:
                (GetComponent<BleedingDebuff>() ?? gameObject.AddComponent<BleedingDebuff>()).SetInfor(debuff.Duration, debuff.Rate, debuff.BValue);
                break;
        }
    }

    public void FreezeMotion()
    {
        frozen = true;
        var anim = boss ? boss._animation : _animation;
        if (anim)
        {
            anim.timeScale = 0f;
        }
    }

    public void UnfreezeMotion()
    {
        frozen = false;
        var anim = boss ? boss._animation : _animation;
        if (anim)
        {
            anim.timeScale = 1f;
        }
    }

    #endregion

    #region Death

    private void Die()
    {
        isDead = true;
        body.enabled = false;
        SetState(EnemyState.IDLE);
        if (_animation)
        {
            _animation.SetAnimation("Dead_01", 1f, false);
        }

        EventDispatcher.Dispatch(EventID.EnemyDie, this);
        EventDispatcher.Dispatch(EventID.OnEnemyDead, new object[] { this, info.CoinValue });
        GameStats.instance.AddEnemy(info);
        if (hitsTaken == 1)
        {
            GameStats.instance.AddOneHitKill();
        }
        DropItemSystem.Instance.DropEnemyLoot(info, transform.position);
        StartCoroutine(Vanish());
    }

    private IEnumerator Vanish()
    {
        yield return new WaitForSeconds(deathDelay);
        gameObject.Recycle();
    }

    #endregion

    private void SetState(EnemyState state)
    {
        State = state;
        if (_animation)
        {
            _animation.SetAnimation(state == EnemyState.MOVE ? "Run_01" : "Idle_01", 1f, true);
        }
    }
}
