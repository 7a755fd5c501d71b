/*
 * A pooled reward object whose behaviour depends on RewardType. A Gift drops its RewardSetting
 * through DropItemSystem when it collides with the Ground layer. Any other type acts as a chest
 * that takes sword hits: each hit lowers _stack and shows hit effects, and at 0 it drops the same
 * RewardSetting and is recycled. Sword contact is read from collision callbacks, not triggers, so
 * it needs non-trigger colliders.
 */
using UnityEngine;

public class AdsRewardDetail : MonoBehaviour {
    [HideInInspector]
    public RewardSetting RewardSetting;
    public IngameRewardType RewardType;

    [SerializeField]
    private int _stack = 3;
    // Use this for initialization
    void Start () {

    }

    public void ShowGiftReward(IngameRewardType rewardType, RewardSetting rewardSetting)
    {
        RewardSetting = rewardSetting;
        RewardType = rewardType;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 6f);
    }

    /// <summary>
    /// Unlike AdsEgg.Show, this keeps the current RewardType, so a non-gift object stays a chest
    /// that can be hit.
    /// </summary>
    public void Show(RewardSetting rewardSetting)
    {
        RewardSetting = rewardSetting;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 6f);
    }

    protected virtual void OnCollisionEnter2D(Collision2D coll)
    {
        if (RewardType == IngameRewardType.Gift)
        {
            if (coll.gameObject.layer == LayerMask.NameToLayer("Ground"))
            {
                EffectManager.Instance.ShowAppearEffect(transform.position);
                DropItemSystem.Instance.DropRewards(transform.position, RewardSetting);
                gameObject.Recycle();
            }
        }
        else
        {
            if (coll.gameObject.layer == LayerMask.NameToLayer("Sword") || coll.gameObject.layer == LayerMask.NameToLayer("SwordEffectSkill"))
            {
                TriggerSword();
            }
        }
    }

    void TriggerSword()
    {
        // With the default 3, the third hit drops the rewards and the first two only log.
        _stack--;
        EffectManager.Instance.ShowHitEffect(transform.position);
        EffectManager.Instance.ShowHitBloodEffect(transform.position,
            new Vector3(PlayerController.Instance.transform.localScale.x > 0 ? 1 : -1, 1, 1));

        if (_stack == 0)
        {
            GameManager.Instance.ShakeCamera();
            EffectManager.Instance.ShowAppearEffect(transform.position);
            // A non-gift chest still drops RewardSetting, not an item of its own RewardType.
            DropItemSystem.Instance.DropRewards(transform.position, RewardSetting);
            gameObject.Recycle();
        }
        else
        {
            Debug.Log("Hit Chest");
        }
    }
}
