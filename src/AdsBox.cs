/*
 * A box broken by sword hits: on its last hit it plays a rewarded video, and when the video's
 * callback runs it spawns an egg carrying this box's RewardSetting and then recycles itself. Hits
 * come from 2D trigger contacts on the Sword or SwordEffectSkill layers, and each one lowers
 * Stack. Earlier hits play the Hit animation and return to Idle when a scale tween completes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class AdsBox : MonoBehaviour {
    [SerializeField]
    SkeletonAnimation _animation;

    [SerializeField]
    GameObject _eggPrefab;

    [Space]
    public RewardSetting RewardSetting;
    /// <summary>
    /// Hits left before the video; with the default 3, two hits play Hit and the third starts the
    /// video.
    /// </summary>
    [SerializeField]
    private int Stack = 3;

	// Use this for initialization
	void Awake () {
		// Falls back to the first SkeletonAnimation among the children when none is assigned in
		// the inspector.
		if(!_animation)
            _animation = transform.GetComponentInChildren<SkeletonAnimation>();

	    _animation.loop = true;
	    _animation.AnimationName = "Idle";
    }
    

    void TriggerSword()
    {
        Stack--;
        EffectManager.Instance.ShowHitEffect(transform.position);
        EffectManager.Instance.ShowHitBloodEffect(transform.position,
            new Vector3(PlayerController.Instance.transform.localScale.x > 0 ? 1 : -1, 1, 1));
        

        // This is an equality test, so later hits, which take Stack to -1 and below, never start a
        // second video.
        if (Stack == 0)
        {
            GameManager.Instance.ShakeCamera();
            var wPlacement = GameManager.Instance.GetCurrentLevelName();
            // The egg and the removal wait for this callback, so the box stays in the scene until
            // the callback fires.
            Sydelio.Common.Ads.ShowRewardVideo(wPlacement, () =>
            {
                ShowEgg();
                // The 0.3 second wait lets the appear effect and the egg start before the box goes
                // back to the pool.
                StartCoroutine(DestroyMe());
            });
        }
        else
        {
            GameManager.Instance.ShakeCamera();
            _animation.loop = false;
            _animation.AnimationName = "Hit";
            // The scale tween acts as a timer here; Idle resumes only when it completes.
            transform.DOScaleY(1.2f, 0.4f).OnComplete(() =>
            {
                _animation.loop = true;
                _animation.AnimationName = "Idle";
            });
        }
    }

    IEnumerator DestroyMe()
    {
        yield return new WaitForSeconds(0.3f);
        gameObject.Recycle();
    }

    void ShowEgg()
    {
        Utilities.Log("Show Egg");
        EffectManager.Instance.ShowAppearEffect(transform.position);
        GameObject egg = _eggPrefab.Spawn(transform.position);
        var adsEgg = egg.GetComponent<AdsEgg>();
        adsEgg.Show(this.RewardSetting);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.layer == LayerMask.NameToLayer("Sword") || coll.gameObject.layer == LayerMask.NameToLayer("SwordEffectSkill"))
        {
            TriggerSword();
        }
    }
}
