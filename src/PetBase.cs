/*
 * Drives the player's pet. It follows a target through SmoothFollow and faces and animates by the
 * direction it moves. Once its level is 4 or more, it looks for the nearest enemy or boss in range
 * to attack. Each enable rebuilds the pet model from saved data and arms one of two attack kinds:
 * kind 1 flies to the target and back, and kind 2 fires a projectile. An attack clears its ready
 * flag and the search flag, and its coroutine sets them again after the level's attack rate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

[RequireComponent(typeof(SmoothFollow))]
public class PetBase : Singleton<PetBase> {
    [Header("Target")]
    public bool AllowableAttacking;
    public Transform TargetFollow;

    [Header("Updown move")]
    [SerializeField] private Vector2 diffFollow;
    [SerializeField] private Ease ease;

    [Header("Move to target")]
    [SerializeField] protected float moveTargetTime = 1f;

    [SerializeField] private bool allowableAttacking1;
    [SerializeField] private bool allowablySearch = true;

    [SerializeField] private bool allowableAttacking2;

    [SerializeField] protected PetInfor petInfor;
    [Header("Attack")]
    [SerializeField] private float rangeLookforTarget;

    [Header("Attack2")]
    [SerializeField] private GameObject bullet2;
    [SerializeField] private Transform targetBeFound;

    public Enemy TargetBeAttacked;

    private Transform mytrans;
    private SmoothFollow smoothFollow;
    private SkeletonAnimation petAnim;

    private bool allowablyMove;

    /// <summary>
    /// Null means idle; true or false means moving and facing right or left, and setting the
    /// property flips the scale to match.
    /// </summary>
    private bool? isFlyRight;
    public bool Active {
        get { return gameObject.activeInHierarchy; }
    }
    public bool? IsFlyRight {
        get {
            return isFlyRight;
        }

        set {
            isFlyRight = value;
            if (isFlyRight == true) DoFlipRight();
            else if (isFlyRight == false) DoFlipLeft();
        }
    }

    public void SetIsFlying(bool value) {
        IsFlyRight = value;
    }

    private string Idle_01 = "Idle_01";
    private string Move_01 = "Move_01";

    private void UpdateData() {
        if (PrefData.CurrentPetID == 0) {
            Destroy(this.gameObject);
            return;
        }

        mytrans.ClearChilds();

        int _currentPetId = PrefData.CurrentPetID;
        petInfor = DataManager.instance.UserPetData.GetPetInfor(_currentPetId);

        // The spawned model uses the highest skin the pet has reached.
        int skinId = petInfor.GetMaxSkinReach().ID;

        smoothFollow.IsFly = true;

        GameObject myPet = Global.Instance.PrefabCache
            .GetPetIngame(_currentPetId, skinId);
        if (myPet == null) {
            gameObject.SetActive(false);
            return;
        }
        GameObject go = Instantiate(myPet, transform);

        petAnim = go.GetComponent<SkeletonAnimation>();
        petAnim.gameObject.layer = 10;
        petAnim.GetComponent<MeshRenderer>().sortingLayerName = "Character";
        petAnim.GetComponent<MeshRenderer>().sortingOrder = 2;
        petAnim.SetAnimation(Idle_01, 1f, true);
        petAnim.transform.localPosition = new Vector2(0f, -0.5f);
        petAnim.transform.localScale = Vector2.one;

        // Only the flag of this pet's attack kind is armed; neither flag is cleared here.
        if (petInfor.GetKindAttack == 1) allowableAttacking1 = true;
        if (petInfor.GetKindAttack == 2) allowableAttacking2 = true;
    }

    /// <summary>
    /// Awake runs before the first OnEnable, so mytrans and smoothFollow are ready when UpdateData
    /// uses them.
    /// </summary>
    void Awake() {
        mytrans = transform;
        mytrans.position = PlayerController.Instance.transform.position;

        smoothFollow = GetComponent<SmoothFollow>();
        smoothFollow.Target = TargetFollow;
        smoothFollow.DiffFollow = diffFollow;
        // Arriving at the follow point returns the pet to idle.
        smoothFollow.OnFinishFollow = () => {
            IsFlyRight = null;
        };
    }

    protected virtual void OnEnable() {
        // Runs on every enable, so re-enabling the pet reloads it from the current PrefData
        // selection.
        UpdateData();
    }

    // Use this for initialization
    protected virtual void Start() {
    }

    // Update is called once per frame
    protected virtual void Update() {
        ProgressAttack();
        OnFollowAttackByCharacter();

        // Any facing means Move_01 and null means Idle_01; the name checks below avoid restarting
        // a looping animation that is already playing.
        if (IsFlyRight != null) {
            OnMoveAnimation();
        } else {
            OnIdleAnimation();
        }
    }

    private void OnMoveAnimation() {
        if (petAnim.AnimationName != Move_01) {
            petAnim.SetAnimation(Move_01, 1f, true);
        }
    }

    private void OnIdleAnimation() {
        if (petAnim.AnimationName != Idle_01) {
            petAnim.SetAnimation(Idle_01, 1f, true);
        }
    }

    private void DoFlipRight() {
        mytrans.localScale = new Vector3(Mathf.Abs(mytrans.localScale.x),
                                        mytrans.localScale.y,
                                        mytrans.localScale.z);
    }

    private void DoFlipLeft() {
        mytrans.localScale = new Vector3(-Mathf.Abs(mytrans.localScale.x),
                                        mytrans.localScale.y,
                                        mytrans.localScale.z);
    }

    private void OnFollowAttackByCharacter() {
        if (TargetBeAttacked == null) return;
        // A locked target further away than the level's attack range is dropped, which sends
        // ProgressAttack back to searching.
        if ((mytrans.position - TargetBeAttacked.transform.position).magnitude > petInfor.CurrentLevelInfor.AttackRange) {
            TargetBeAttacked = null;
        }
    }

    protected void ProgressAttack() {
        // Nothing happens until the follow target is active, pet data is loaded and the pet is
        // level 4 or higher.
        if (TargetFollow == null || !TargetFollow.gameObject.activeInHierarchy || petInfor == null || petInfor.currentLevel < 4) return;

        if (TargetBeAttacked != null && AllowableAttacking) {
            // Keypad1 and Keypad2 trigger an attack regardless of the ready flags and the pet's
            // kind.
            if ((allowableAttacking1 && petInfor.GetKindAttack == 1) || Input.GetKeyDown(KeyCode.Keypad1)) {
                allowableAttacking1 = false;
                Attack1(TargetFollow, TargetBeAttacked.transform);
            }

            if ((allowableAttacking2 && petInfor.GetKindAttack == 2) || Input.GetKeyDown(KeyCode.Keypad2)) {
                allowableAttacking2 = false;
                Attack2(TargetBeAttacked.transform);
            }
        } else if (allowablySearch) {
            // Searches only the Enemy and Boss layers within the level's attack range.
            var colliders = Physics2D.OverlapCircleAll(mytrans.position, petInfor.CurrentLevelInfor.AttackRange,
                                                         (1 << LayerMask.NameToLayer("Enemy")) |
                                                            (1 << LayerMask.NameToLayer("Boss")));
            if (colliders.Length == 0) return;

            int indexTargetFound = 0;
            float nearestDst = (colliders[0].transform.position - mytrans.position).magnitude;
            // A linear scan for the nearest collider; on equal distance the earlier one stays.
            for (int i = 1; i < colliders.Length; i++) {
                float dst = (colliders[i].transform.position - mytrans.position).magnitude;
                if (dst < nearestDst) {
                    nearestDst = dst;
                    indexTargetFound = i;
                }
            }

            targetBeFound = colliders[indexTargetFound].transform;
            if (AllowableAttacking) {
                if ((allowableAttacking1 && petInfor.GetKindAttack == 1) || Input.GetKeyDown(KeyCode.Keypad1)) {
                    allowableAttacking1 = false;
                    // Clearing allowablySearch stops further searching until the attack's
                    // coroutine ends.
                    allowablySearch = false;
                    Attack1(TargetFollow, targetBeFound);
                }

                if ((allowableAttacking2 && petInfor.GetKindAttack == 2) || Input.GetKeyDown(KeyCode.Keypad2)) {
                    allowableAttacking2 = false;
                    allowablySearch = false;
                    Attack2(targetBeFound);
                }
            }
        }
    }

    public void MoveToPosition(Vector2 target, float duration, Action OnFinish) {
        // Setting the property flips the sprite.
        bool flyRight = target.x > mytrans.position.x;
        if (IsFlyRight != flyRight) IsFlyRight = flyRight;

        mytrans.DOMove(target, duration)
            .SetEase(ease)
            .OnUpdate(() => {
            })
            .OnComplete(() => {
                // On arrival the pet turns to face TargetFollow before running OnFinish.
                this.IsFlyRight = TargetFollow.position.x > mytrans.position.x;
                OnFinish();
            });
    }

    protected void MoveToTarget(Transform target, bool isFollow, float duration, Action OnFinish) {
        bool flyRight = target.position.x > mytrans.position.x;
        if (IsFlyRight != flyRight) IsFlyRight = flyRight;

        // When following, the pet aims at the target plus diffFollow; when attacking, it aims half
        // a unit above the target.
        mytrans.DOMove(isFollow ? (Vector2)target.position + diffFollow : (Vector2)target.position + Vector2.up * 0.5f, duration)
           .OnComplete(() => {
               OnFinish();
           });
    }

    protected void Attack1(Transform targetFollow, Transform target) {
        OnMoveAnimation();
        StopCoroutine(attack1(targetFollow, target));
        StartCoroutine(attack1(targetFollow, target));
    }

    /// <summary>
    /// With moveTargetTime 1 and an attack rate of r, the pet reaches the target at 0.9s and deals
    /// damage. It starts back at 1s, is back by 2s, and becomes ready again at 2 + r seconds.
    /// </summary>
    IEnumerator attack1(Transform targetFollow, Transform target) {
        MoveToTarget(target, false, moveTargetTime - .1f, () => {
            TakeDamage(target);
        });
        yield return Yielder.Get(moveTargetTime);

        MoveToTarget(targetFollow, true, moveTargetTime, () => {
            IsFlyRight = null;
        });
        yield return Yielder.Get(moveTargetTime);
        yield return Yielder.Get(petInfor.CurrentLevelInfor.AttackRate);
        if (!allowablySearch) allowablySearch = true;
        allowableAttacking1 = true;
    }

    protected void Attack2(Transform target) {
        StartCoroutine(attack2(target));
    }

    private IEnumerator attack2(Transform target) {
        if (target.transform.position.x > mytrans.position.x) DoFlipRight();
        else DoFlipLeft();

        // The projectile starts from the first child of the pet model, which UpdateData placed as
        // child 0.
        Bullet2Pet bullet = bullet2.Spawn(null, mytrans.GetChild(0).GetChild(0).position, Quaternion.identity).GetComponent<Bullet2Pet>();
        bullet.SetupData(target.transform, true, .7f, () => {
            bullet.Recycle();
            TakeDamage(target);
        });
        // Only the rate delays the next shot; the coroutine does not wait for the projectile to
        // land.
        yield return Yielder.Get(petInfor.CurrentLevelInfor.AttackRate);
        if (!allowablySearch) allowablySearch = true;
        allowableAttacking2 = true;
    }

    public void DoTeleport(Vector2 target) {
        mytrans.position = target;
    }

    private void TakeDamage(Transform target) {
        // Enemy is looked up on the target or its parents, and Boss only on the target itself and
        // only when no Enemy was found, so one hit never damages both.
        Enemy enemy = target.GetComponentInParent<Enemy>();
        if (enemy != null) enemy.TakeDamage(petInfor.CurrentLevelInfor.Dmg);

        Boss boss = target.GetComponent<Boss>();
        if (boss != null && enemy == null) boss.TakeDamage(petInfor.CurrentLevelInfor.Dmg);
    }
}
