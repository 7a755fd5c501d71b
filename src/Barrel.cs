/*
 * A breakable object that counts sword trigger contacts down from NumberOfHits. A hit that leaves
 * at least 1 plays a reaction: a hit effect and, for non-chest types, a short wobble. The breaking
 * hit spawns the pieces effect, drops RewardSetting, plays the chest or barrel sound according to
 * Type, and recycles the object.
 */
using DG.Tweening;
using UnityEngine;

public class Barrel : MonoBehaviour
{
    public BarrelType Type;
    public GameObject BrokeEffect;

    [Space(10f)]
    public RewardSetting RewardSetting;
    public int NumberOfHits = 3;

    /// <summary>
    /// With NumberOfHits at 3, the first two hits leave 2 and 1 and play the reaction, and the
    /// third breaks the object; a start value of 1 or less breaks it on the first hit.
    /// </summary>
    private void TakeDamage()
    {
        NumberOfHits--;

        if(NumberOfHits >= 1)
        {
            TakeDamageAnimation();
        }
        else
        {
            var brokeEffect = BrokeEffect.Spawn(transform.position);
            brokeEffect.GetComponent<BrokeEffect>().DoAction();
            DropItemSystem.Instance.DropRewards(transform.position, RewardSetting);
            SoundManager.instance.PlaySE(Type == BarrelType.Chest ? SoundManager.instance.ChestIngameAC : SoundManager.instance.BarrelIngameAC);
            gameObject.Recycle();
        }
    }

    private void TakeDamageAnimation()
    {
        EffectManager.Instance.ShowHitEffect(transform.position);
        if(Type == BarrelType.Chest)
        {
            // Chests only stop any running tweens and do not wobble.
            transform.DOKill();
        }
        else
        {
            transform.DOKill();
            transform.DORotate(new Vector3(0, 0, -10), 0, RotateMode.Fast);
            // Snaps to -10 degrees, yoyos to +10 degrees three times at 0.1 s per leg, then resets
            // to 0; the DOKill before it stops rapid hits from stacking rotations.
            transform.DORotate(new Vector3(0, 0, 10), 0.1f, RotateMode.Fast).SetLoops(3, LoopType.Yoyo).OnComplete(() =>
            {
                transform.DORotate(new Vector3(0, 0, 0), 0, RotateMode.Fast);
            });
        }
    }

    protected virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.CompareLayer("Sword") || coll.gameObject.CompareLayer("SwordEffectSkill"))
        {
            TakeDamage();
        }
    }
}
