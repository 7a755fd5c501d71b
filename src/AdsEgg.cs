/*
 * A pooled reward object that one of three setup methods launches upward; on its first collision
 * with the Ground layer it shows an appear effect, hands its reward to DropItemSystem and recycles
 * itself.
 */
using UnityEngine;

/// <summary>
/// Launched upward at speed 6, then drops its reward when it touches Ground: a gift drops its
/// RewardSetting, any other type its own drop.
/// </summary>
public class AdsEgg : MonoBehaviour {
    [HideInInspector]
    public RewardSetting RewardSetting;
    public IngameRewardType RewardType;
    
    /// <summary>
    /// Passed to DropIngameReward only for non-gift types; a Gift drop does not use it.
    /// </summary>
    public int CoinValue = 0;

    public void ShowGiftReward(IngameRewardType rewardType, RewardSetting rewardSetting)
    {
        RewardSetting = rewardSetting;
        RewardType = rewardType;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 6f);
    }

    public void Show(RewardSetting rewardSetting)
    {
        RewardSetting = rewardSetting;
        RewardType = IngameRewardType.Gift;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 6f);
    }
    /// <summary>
    /// Leaves RewardSetting as it was, which matters only if RewardType is Gift.
    /// </summary>
    public void Show(IngameRewardType RewardType)
    {
        this.RewardType = RewardType;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 6f);
    }

    /// <summary>
    /// Collisions with any other layer have no effect, so the drop happens only on touching Ground.
    /// </summary>
    protected virtual void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            EffectManager.Instance.ShowAppearEffect(transform.position);
            if (RewardType == IngameRewardType.Gift)
                DropItemSystem.Instance.DropRewards(transform.position, RewardSetting);
            else
                DropItemSystem.Instance.DropIngameReward(RewardType, transform.position, CoinValue);
            gameObject.Recycle();
        }
    }
}
