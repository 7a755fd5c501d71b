/*
 * Runs a boss enemy with a Spine skeleton. Awake loads its stats from DataManager, and each frame
 * while playing it checks sight and ground. It takes hits through trigger contacts or the public
 * TakeDamage; each hit lowers _currentHp, updates the boss HP bar, shows damage numbers and starts
 * a short flash through GettingDamage and Update. At zero HP, GoDie marks it dead. IEDie then
 * plays the death animation, drops materials and coins or candy, shows the finish gate and
 * recycles the object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Sydelio.Common;
using UnityEngine;
using Spine;
using Spine.Unity;

public class Boss : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so with several bosses it points at whichever one woke last; BossCrutch reads
    /// its position and State through it.
    /// </summary>
    public static Boss instance { get; private set; }

    public EnemyTypeID id;

    public BossEventType bossType;
    public GameObject FinishGate;
    public GameObject CanvasAppear;
    /// <summary>
    /// Whole-number percent of the loaded max HP, truncated: 50 of 150 HP gives 33.
    /// </summary>
    public int GetHPPercent => (int) (_currentHp * 100 / info.Hp);

    protected Rigidbody2D _rigidbody;
    public SkeletonAnimation _animation;
    public Collider2D _collider;
    private RaycastHit2D[] _hits;
    public EnemyInfor info;
    
    [SpineAnimation] [SerializeField] protected string dieAnimationName = "Dead_01";

    [SerializeField] protected float normalSpeed = 1.0f;
    [SerializeField] protected float fastSpeed = 5.0f;
    [SerializeField] protected float currentSpeed = 0;
    [SerializeField] protected float runSpeed = 5.0f;
    /// <summary>
    /// Inspector default that GetEnemyData overwrites with info.Hp when a DataManager exists.
    /// </summary>
    public float _currentHp = 20;
    public List<MaterialDropInfo> DropInfo;

    [Range(0.0f, 20.0f)] public float SightRange = 20f;
    public BossState previousState;
    public BossState State;
    
    [SerializeField] protected bool isDead;
    [SerializeField] protected bool isTakingDamage;
    [SerializeField] protected bool isMoving;
    [SerializeField] protected bool isRunning;
    [SerializeField] protected bool isOnGround;
    /// <summary>
    /// Flipped by changeFaceDirection; while true, the transform's x scale is -1, otherwise 1.
    /// </summary>
    [SerializeField] protected bool isFaceRight;
    
    protected bool playerInSight;
    protected bool _glitching;
    protected bool _startAction;
    protected AudioSource _audioSource;

    public int BonusCoinPassive;
    public bool IsDead => isDead;

    /// <summary>
    /// Subscribes only while enabled, so a disabled or pooled boss stops reacting to revival;
    /// OnDisable removes the same handler.
    /// </summary>
    private void OnEnable()
    {
        EventDispatcher.AddListener("OnGameRevival", OnRevivalSuccess);
    }

    private void OnDisable()
    {
        EventDispatcher.RemoveListener("OnGameRevival", OnRevivalSuccess);
    }

    /// <summary>
    /// Assigns instance first so other scripts can reach the boss, and adds an AudioSource when
    /// none is attached. It also loads stats here, so Start can read info.Name.
    /// </summary>
    protected virtual void Awake()
    {
        instance = this;
        _rigidbody = GetComponent<Rigidbody2D>();
        _audioSource = GetComponent<AudioSource>();
        if (_audioSource == null)
        {
            _audioSource = gameObject.AddComponent<AudioSource>();
        }
        GetEnemyData();
    }

    
    protected virtual void Start()
    {
        // Falls back to a tagged scene object and then hides the gate; GoDie or IEDie shows it
        // again once the boss dies.
        if (FinishGate == null)
        {
            FinishGate = GameObject.FindWithTag("FinishGate");
        }
        if(FinishGate != null)
        {
            FinishGate.SetActive(false);
        }

        MenuEndGame.Instance.IngamePanel.BossHPBar.setName(info.Name);
        MenuEndGame.Instance.IngamePanel.BossHPBar.Hide();
    }

    protected virtual void Update()
    {
        if (isDead || GameManager.Instance.gameState != GameState.Playing) return;

        playerInSight = CheckPlayerInSight();

        isOnGround = CheckOnGround();

        // GettingDamage raises _glitching after each hit; pressing G starts the same flash.
        if (Input.GetKeyDown(KeyCode.G) || _glitching)
        {
            StartCoroutine(DoGlitching());
        }
    }

    public virtual void OnRevivalSuccess()
    {
        _startAction = true;
    }

    protected virtual void GetEnemyData()
    {
        if (!DataManager.instance) return;
        info = DataManager.instance.GetEnemyInfor(id);
        _currentHp = info.Hp;
    }

    //when call this function, boss will be start action
    public void StartAction()
    {
        _startAction = true;
    }

    /// <summary>
    /// Check is boss on ground
    /// </summary>
    /// <returns>return TRUE if boss on ground, FALSE if boss jump into air</returns>
    protected bool CheckOnGround()
    {
        // With no GameManager there is no ground mask to cast against, so it reports grounded.
        if (!GameManager.Instance) return true;
        // Casts a strip as wide as the collider and 0.1 tall, 0.1 downward, on the ground mask;
        // only a non-trigger hit counts as ground.
        _hits = Physics2D.BoxCastAll(_collider.transform.position,
            new Vector2(_collider.bounds.size.x, 0.1f), 0, Vector2.down, 0.1f, GameManager.Instance._groundMask);

        return _hits.Where(t => t.collider != null).Any(t => !t.collider.isTrigger);
    }


    /// <summary>
    /// Check is player in sight of boss 
    /// </summary>
    protected virtual bool CheckPlayerInSight()
    {
        if (!PlayerController.Instance) return false;
        // Strict comparison: at exactly SightRange the player is out of sight. Walls and facing
        // are ignored.
        return Vector3.Distance(transform.position, PlayerController.Instance.transform.position) < SightRange;
    }
    
    /// <summary>
    /// Check boss is facing a floor (ground) or wall 
    /// </summary>
    protected bool CheckFaceGround()
    {
        // Positive x scale counts as facing left (see changeFaceDirection), so the 0.2-tall strip
        // is cast 1.5 units in the facing direction; only non-trigger hits count.
        _hits = Physics2D.BoxCastAll(_collider.transform.position,
            new Vector2(_collider.bounds.size.x, 0.2f), 0,
            transform.localScale.x > 0 ? Vector2.left : Vector2.right, 1.5f,
            GameManager.Instance._groundMask);
        for (int i = 0; i < _hits.Length; i++)
        {
            if (_hits[i].collider != null)
            {
                if (_hits[i].collider.isTrigger)
                {
                    continue;
                }
                return true;
            }
        }

        return false;
    }
    
    /// <summary>
    /// Do any actions before when approaching player 
    /// </summary>
    public virtual void DoPrepare(float delay)
    {
    }


    /// <summary>
    /// This is default moving action of boss
    /// </summary>
    protected virtual void DoMove()
    {
        // Stops in paused, game-over and home-screen states, and when no animation is assigned.
        if ((GameManager.Instance.gameState == GameState.Pausing || GameManager.Instance.gameState == GameState.GameOver ||
             GameManager.Instance.gameState == GameState.HomeUIs) || !_animation || isDead)
        {
            return;
        }

        // Hit-stun and airborne frames clear isMoving and skip motion; GettingDamage clears
        // isTakingDamage 0.05 s after a hit.
        if (isDead || isTakingDamage || !isOnGround)
        {
            isMoving = false;
            return;
        }
        // Can be called every frame: SetAnimation returns early while Run_01 is already set, so
        // the run cycle is not restarted.
        SetAnimation("Run_01", 1, true);
        //if on ground
        currentSpeed = _animation.skeleton.flipX ? -normalSpeed : normalSpeed;
        isMoving = true;

        State = BossState.RUNNING;
        // Direction comes from skeleton.flipX, which FaceFollowPlayer sets when the boss is at or
        // right of the player. With normalSpeed 1, the boss then moves 1 unit per second to the
        // left, toward the player.
        transform.localPosition += Vector3.right * Time.deltaTime * currentSpeed;
    }

    /// <summary>
    /// Freeze, burn and bleeding keep one component each per boss: a repeat debuff calls SetInfor
    /// on the existing component with the new values instead of adding another. The other listed
    /// types do nothing here, and any value outside the listed cases throws.
    /// </summary>
    public virtual void TakeDebuff(BuffDebuffInfor info)
    {
        switch (info.Type)
        {
            
            //Take freeze debuff
            case BuffDebuffType.FREEZE:
                FreezeDebuff fDebuff = GetComponent<FreezeDebuff>();
                if (!fDebuff)
                {
                    fDebuff = gameObject.AddComponent<FreezeDebuff>();
                    fDebuff.SetInfor(info.Duration);
                }
                else
                {
                    fDebuff.SetInfor(info.Duration);
                }
                break;
            
            //Take burn debuff
            case BuffDebuffType.BURN:
                BurnDebuff bDebuff = GetComponent<BurnDebuff>();
                if (!bDebuff)
                {
                    bDebuff = gameObject.AddComponent<BurnDebuff>();
                    bDebuff.SetInfor(info.Duration, info.Rate, info.BValue);
                }
                else
                {
                    bDebuff.SetInfor(info.Duration, info.Rate, info.BValue);
                }
                break;
            
            //Take bleeding debuff
            case BuffDebuffType.BLEEDING:
                BleedingDebuff bldDebuff = GetComponent<BleedingDebuff>();
                if (!bldDebuff)
                {
                    bldDebuff = gameObject.AddComponent<BleedingDebuff>();
                    bldDebuff.SetInfor(info.Duration, info.Rate, info.BValue);
                }
                else
                {
                    bldDebuff.SetInfor(info.Duration, info.Rate, info.BValue);
                }
                break;
            
            //Take slow debuff
            case BuffDebuffType.SLOW:
                break;
            
            //Take stun debuff
            case BuffDebuffType.STUN:
                break;
            
            //Take shield debuff
            case BuffDebuffType.SHIELD:
                break;
            
            //Take heal debuff
            case BuffDebuffType.HEAL:
                break;
            
            //Take speed debuff
            case BuffDebuffType.SPEED:
                break;
            
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Returns null for an empty name, or the track-0 entry when that animation is already set.
    /// Otherwise it switches and returns the entry on the highest track, so IEDie can read the
    /// death animation's duration.
    /// </summary>
    protected TrackEntry SetAnimation(string name, bool loop)
    {
        if (string.IsNullOrEmpty(name)) return null;
        if (_animation.AnimationName.Equals(name)) return _animation.AnimationState.GetCurrent(0);
        _animation.loop = loop;
        _animation.AnimationName = name;
        return _animation.AnimationState.GetCurrent(_animation.AnimationState.Tracks.Count - 1);
    }
    
    /// <summary>
    /// Returns early when the name matches, so loop and timeScale stay unchanged for an animation
    /// already set.
    /// </summary>
    protected virtual void SetAnimation(string aniName, float timeScale = 1.0f, bool loop = true)
    {
        if (_animation.AnimationName == aniName) return;
        _animation.loop = loop;
        _animation.timeScale = timeScale;
        _animation.AnimationName = aniName;
        
    }
    
    /// <summary>
    /// immediately skips the death animation and drops, showing the gate and recycling at once;
    /// otherwise IEDie runs and receives weaponInfo for the bonus-coin check.
    /// </summary>
    protected virtual void GoDie(bool immediately = false, bool drop = true, WeaponInfor weaponInfo = null)
    {
        EventDispatcher.Dispatch(EventID.OnEndWave, this);

        StopAllCoroutines();
        isDead = true;

        State = BossState.DEAD;

        MenuEndGame.Instance.IngamePanel.BossHPBar.Hide();

        if (immediately)
        {
            if (FinishGate != null)
            {
                FinishGate.SetActive(true);
            }
            gameObject.Recycle();
        }
        else
        {
            StopAllCoroutines();
            StartCoroutine(IEDie(weaponInfo));
        }
    }

    protected virtual TrackEntry SetDieAnimation()
    {
        return SetAnimation(dieAnimationName, false);
    }

    IEnumerator IEDie(WeaponInfor weaponInfo)
    {
        //die animation
        var dieAnimationTrack = SetDieAnimation();
        // A null track (empty die animation name) skips the wait and goes straight to the drops.
        if (dieAnimationTrack != null)
        {
            yield return new WaitForSeconds(dieAnimationTrack.animation.duration);
        }

        DropItemSystem.Instance.DropMaterials(this);
        if (bossType == BossEventType.Normal)
        {
            EventDispatcher.Dispatch(EventID.OnEnemyDead, new object[] { this, info.CoinValue });
            // Normal bosses pay out the table coin value plus BonusCoinPassive, while the event
            // carries only the table value.
            DropItemSystem.Instance.SpawnCoin(this, info.CoinValue + BonusCoinPassive);
            // A kill by weapon id 17 adds a delayed bonus coin drop.
            if (weaponInfo != null && weaponInfo.n_Id == 17)
            {
                StartCoroutine(DropBonusCoins(weaponInfo));
            }
        }
        else if (bossType == BossEventType.Halloween)
        {
            // Integer Random.Range excludes its upper bound, so with CoinValue 10 this spawns
            // between 8 and 12 candies.
            DropItemSystem.Instance.SpawnCandy(transform.position,
                Random.Range(info.CoinValue - 2, info.CoinValue + 3));
        }
        GameStats.instance.AddEnemy(info);
        // Cleanup runs when the 0.5 s scale tween completes: it deactivates the object, shows the
        // gate and recycles the boss. Deactivating also ends any coroutine still running on it.
        gameObject.transform.DOScaleZ(1f, 0.5f).OnComplete(delegate()
        {
            gameObject.SetActive(false); 
            if (FinishGate != null)
            {
                FinishGate.SetActive(true);
            }

            gameObject.Recycle();
        });

        yield return null;
    }

    IEnumerator DropBonusCoins(WeaponInfor weaponInfo)
    {
        // Started from IEDie while the object is still active during the 0.5 s tween, so this 0.2
        // s wait ends and the coin spawns before deactivation.
        yield return new WaitForSeconds(0.2f);

        DropItemSystem.Instance.SpawnBonusCoin(transform, weaponInfo.GetBonusCoin(0));
    }

    /// <summary>
    /// Raising _glitching makes the next Update start DoGlitching; the 0.05 s wait is the hit-stun
    /// during which DoMove stands still.
    /// </summary>
    protected virtual IEnumerator GettingDamage()
    {
        _glitching = true;
        yield return new WaitForSeconds(0.05f);
        isTakingDamage = false;
    }


    protected virtual void changeFaceDirection()
    {
        isFaceRight = !isFaceRight;
        // Facing right stores x scale -1, so a positive scale means facing left, which
        // CheckFaceGround relies on.
        transform.localScale = isFaceRight ? new Vector3(-1f, 1f, 1f) : new Vector3(1f, 1f, 1f);
    }

    protected virtual void FaceFollowPlayer()
    {
        // flipX is true when the boss is at or right of the player, including equal x, which makes
        // DoMove move it left.
        _animation.skeleton.flipX = transform.position.x >= PlayerController.Instance.transform.position.x;
    }


    /// <summary>
    /// Keeps one step of history: previousState holds the state being replaced.
    /// </summary>
    protected void SetState(BossState newState)
    {
        previousState = State;
        State = newState;
    }

    protected IEnumerator DoGlitching()
    {
        // Renderer.material gives this renderer its own material instance, so the flash changes
        // only this boss.
        var mat = _animation.GetComponent<MeshRenderer>().material;

        // Tweens the shader's _Black color to light grey over 0.1 s, then after 0.2 s back to
        // black. _glitching is cleared only after the second tween starts.
        mat.DOColor(new Color(0.77f, 0.77f, 0.77f, 1), "_Black", 0.1f)
            .SetLoops(1, LoopType.Yoyo);

        yield return new WaitForSeconds(0.2f);

        mat.DOColor(Color.black, "_Black", 0.1f)
            .SetLoops(1, LoopType.Yoyo);
        _glitching = false;
    }

    protected virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (isDead)
        {
            return;
        }
        
        // On the SkillItems layer, only objects tagged FireSkill deal damage, and they count as a
        // sword hit.
        if (coll.gameObject.layer == LayerMask.NameToLayer("Sword"))
        {
            TriggerSword();
        }
        else if (coll.gameObject.layer == LayerMask.NameToLayer("SkillItems"))
        {
            if (coll.tag == "FireSkill")
            {
                TriggerSword();
            }
        }
        else if (coll.gameObject.layer == LayerMask.NameToLayer("SwordEffectSkill"))
        {
            TriggerSwordEffectSkill();
        }
    }

    protected virtual void TriggerSword()
    {
        WeaponInfor weapon = PlayerController.Instance.GetCharacterSword();
        object[] listParams = new object[] {this, Time.time, weapon.n_Id};
        EventDispatcher.Dispatch(EventID.OnTouchedEnemy, listParams);
        // Weapon id 15 still dispatches OnTouchedEnemy but deals no damage and shows no hit
        // effect.
        if (weapon.n_Id == 15)
        {
            return;
        }

        isTakingDamage = true;
        takeHitEffect();
        takeDamage(weapon, true);
    }

    /// <summary>
    /// Same as TriggerSword, without the id 15 exception and without the hit sound.
    /// </summary>
    protected virtual void TriggerSwordEffectSkill()
    {
        isTakingDamage = true;
        WeaponInfor weapon = PlayerController.Instance.GetCharacterSword();
        object[] listParams = new object[] {this, Time.time, weapon.n_Id};
        EventDispatcher.Dispatch(EventID.OnTouchedEnemy, listParams);
        takeHitEffect();
        takeDamage(weapon);
    }

    protected virtual void takeHitEffect()
    {
        // Effects appear 0.5 left of and 1 above the boss pivot; the blood effect is mirrored to
        // the sign of the player's x scale.
        Vector3 efPos = new Vector3(transform.position.x - 0.5f, transform.position.y + 1, transform.position.z);
        EffectManager.Instance.ShowHitEffect(efPos);
        EffectManager.Instance.ShowHitBloodEffect(efPos,
            new Vector3(PlayerController.Instance.transform.localScale.x > 0 ? 1 : -1, 1, 1));
    }

    protected virtual void takeDamage(WeaponInfor weapon, bool isPlaySE = false)
    {
        isTakingDamage = true;
        if (_audioSource && isPlaySE)
        {
            _audioSource.PlaySE(SoundManager.instance.GetRandomHit());
        }

        // HP drops by the single total from GetDmgWeapon; the damage and crit arrays from the
        // second call feed only the floating numbers.
        var dmg = Singleton<SpecCharacterManager>.Instance.GetDmgWeapon(weapon, true);

        var DMGArray = Singleton<SpecCharacterManager>.Instance.GetArrayDmgAndCritWeapon(weapon);
        float[] damages = DMGArray.Item1;
        DamageTextType[] damagesCrit = DMGArray.Item2;

        _currentHp -= dmg;
        MenuEndGame.Instance.IngamePanel.BossHPBar.setCurrentHP(_currentHp, info.Hp);
        Debug.Log("=========Boss be damaged");
        TextDamageController.instance.ShowDamage(damages, damagesCrit, transform, new Vector3(3f, 3f, 1f));
        StartCoroutine(GettingDamage());

        // A killing blow shakes the camera harder (1 instead of 0), clamps HP to 0 and passes the
        // weapon to GoDie for the bonus-coin check.
        if (_currentHp <= 0)
        {
            GameManager.Instance.ShakeCamera(1);
            _currentHp = 0;
            GoDie(false, true, weapon);
        }
        else
        {
            GameManager.Instance.ShakeCamera(0);
        }

        EventDispatcher.Dispatch(EventID.OnUpdateBossHandle, this);
    }

    /// <summary>
    /// Applies a plain amount from outside the weapon path. It shows one number with the default
    /// DamageTextType, plays no hit sound, dispatches no OnUpdateBossHandle and passes no weapon to
    /// GoDie, so no bonus coins drop.
    /// </summary>
    public void TakeDamage(float dmg)
    {
        isTakingDamage = true;
        _currentHp -= dmg;
        MenuEndGame.Instance.IngamePanel.BossHPBar.setCurrentHP(_currentHp, info.Hp);
        var damages = new float[] {dmg};
        var crits = new DamageTextType[1];
        TextDamageController.instance.ShowDamage(damages, crits, transform, new Vector3(3f, 3f, 1f));
        StartCoroutine(GettingDamage());

        if (_currentHp <= 0)
        {
            GameManager.Instance.ShakeCamera(1);
            _currentHp = 0;
            GoDie(false, true);
        }
        else
        {
            GameManager.Instance.ShakeCamera(0);
        }
    }

    /// <summary>
    /// Spawns one normal number at height 2.2, then for a crit two crit numbers at heights 3 and 4.
    /// The numbers spawn 0.1 s apart, with delays 0.3, 0.2 and 0.1.
    /// </summary>
    protected virtual IEnumerator takeDamageTextEffect(float damage, float critDamage = 0, bool crit = false,
        int damageCount = 1)
    {
        GameObject ef = Global.Instance.PrefabCache.EnemyDamageTextEffect.Spawn(transform,
            new Vector3(0, 2.2f, transform.position.z));
        ef.GetComponent<TextDamage>().number = (int) damage;
        ef.GetComponent<TextDamage>().delay = 0.3f;
        ef.name = "Normal damage text";
        ef.transform.parent = GameManager.Instance.TextEffectAreaTran.transform;
        ef.transform.localScale = new Vector3(2, 2, 1);
        yield return new WaitForSeconds(0.1f);
        if (crit)
        {
            GameObject ef1 = Global.Instance.PrefabCache.EnemyDamageCritTextEffect.Spawn(transform,
                new Vector3(0.4f, 3, transform.position.z - 0.1f));
            ef1.GetComponent<TextDamage>().number = (int) critDamage;
            ef1.GetComponent<TextDamage>().delay = 0.2f;
            ef1.name = "Crit damage text 1";
            ef1.transform.parent = GameManager.Instance.TextEffectAreaTran.transform;
            ef1.transform.localScale = new Vector3(2, 2, 1);
            yield return new WaitForSeconds(0.1f);

            GameObject ef2 = Global.Instance.PrefabCache.EnemyDamageCritTextEffect.Spawn(transform,
                new Vector3(0f, 4, transform.position.z - 0.2f));
            ef2.GetComponent<TextDamage>().number = (int) critDamage;
            ef2.GetComponent<TextDamage>().delay = 0.1f;
            ef2.name = "Crit damage text 2";
            ef2.transform.parent = GameManager.Instance.TextEffectAreaTran.transform;
            ef2.transform.localScale = new Vector3(2, 2, 1);
            yield return new WaitForSeconds(0.1f);
        }

        yield return null;
    }

    /// <summary>
    /// One number per damage entry, 0.1 s apart; an entry whose type is not Crit, Normal or Passive
    /// spawns nothing but still waits.
    /// </summary>
    protected virtual IEnumerator takeDamageTextEffect(float[] damages, DamageTextType[] crits)
    {
        for (int i = 0; i < damages.Length; i++)
        {
            if (crits[i] == DamageTextType.Crit)
            {
                // Layout per index i: x alternates 0 and 0.4, y is 2.2 for the first entry and 2 +
                // i after, and z steps back 0.1 each. For i = 3 that gives x 0.4, y 5, z minus 0.3
                // and a delay of 0.3 / 4 = 0.075 s.
                float x = (i == 0 || i % 2 == 0) ? 0 : 0.4f;
                float y = (i > 0) ? 2f + i : 2.2f;
                float z = transform.position.z - 0.1f * i;
                GameObject ef1 = Global.Instance.PrefabCache.EnemyDamageCritTextEffect.Spawn(transform,
                    new Vector3(x, y, z));
                ef1.GetComponent<TextDamage>().init((int) damages[i], 0.3f / (i + 1),
                    new Vector3(2f, 2f, 1f));
                ef1.name = "Crit damage text 1";
                ef1.transform.parent = GameManager.Instance.TextEffectAreaTran.transform;
            }
            else if (crits[i] == DamageTextType.Normal)
            {
                float x = (i == 0 || i % 2 == 0) ? 0 : 0.4f;
                float y = (i > 0) ? 2f + i : 2.2f;
                float z = transform.position.z - 0.1f * i;
                GameObject ef = Global.Instance.PrefabCache.EnemyDamageTextEffect.Spawn(transform,
                    new Vector3(x, y, z));
                ef.GetComponent<TextDamage>().init((int) damages[i], 0.3f / (i + 1),
                    new Vector3(2f, 2f, 1f));
                ef.name = "Normal damage text";
                ef.transform.parent = GameManager.Instance.TextEffectAreaTran.transform;
            }
            else if (crits[i] == DamageTextType.Passive)
            {
                float x = (i == 0 || i % 2 == 0) ? 0 : 0.4f;
                float y = (i > 0) ? 2f + i : 2.2f;
                float z = transform.position.z - 0.1f * i;
                GameObject ef2 = Global.Instance.PrefabCache.EnemyDamagePassiveTextEffect.Spawn(transform,
                    new Vector3(x, y, z));
                ef2.GetComponent<TextDamage>().init((int) damages[i], 0.3f / (i + 1),
                    new Vector3(2f, 2f, 1f));
                ef2.name = "Passive damage text";
                ef2.transform.parent = GameManager.Instance.TextEffectAreaTran.transform;
            }

            yield return new WaitForSeconds(0.1f);
        }

        yield return null;
    }
}
