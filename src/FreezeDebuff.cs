/*
 * Freezes the Enemy on the same object for a set time and shows an ice particle parented and
 * zeroed onto it. SetInfor discards any current particle and routine, then starts Freeze. Freeze
 * calls FreezeMotion, waits duration seconds, calls UnfreezeMotion and destroys the particle and
 * this component. An EnemyDie listener, added in Start and removed in OnDestroy, destroys the
 * particle early when the event carries this component's enemy.
 */
using Sydelio.Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FreezeDebuff : MonoBehaviour
{
    float _duration;
    bool _started;
    Enemy enemy;
    GameObject _particle;
    Coroutine _freezeRoutine;

    private void Start()
    {
        EventDispatcher.AddListener(EventID.EnemyDie, OnEnemyDie);
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener(EventID.EnemyDie, OnEnemyDie);
    }

    public void SetInfor(float duration)
    {
        Reset();
        _freezeRoutine = StartCoroutine(Freeze(duration));
    }

    void OnEnemyDie(object value)
    {
        Enemy e = value as Enemy;
        // The enemy field is set only once Freeze runs, so events before that never match.
        if (e != null && enemy == e && _particle)
        {
            Destroy(_particle.gameObject, 0.1f);
        }
    }

    void Reset()
    {
        if (_particle)
        {
            Destroy(_particle.gameObject, 0.1f);
        }
        if (_freezeRoutine != null) StopCoroutine(_freezeRoutine);
    }

    IEnumerator Freeze(float duration)
    {
        _particle = ObjectPoolExtensions.Spawn(Global.Instance.PrefabCache.IceDebuff, transform.position);
        _particle.transform.parent = this.transform;
        _particle.transform.localScale = Vector3.one;
        for (var i = 0; i < _particle.transform.childCount; i++)
        {
            _particle.transform.GetChild(i).localPosition = Vector3.zero;
        }
        ParticleSystem p = _particle.GetComponent<ParticleSystem>();
        ParticleSystem.MainModule pMain = p.main;
        // The particle lives 0.1 s less than the freeze; a 2 s freeze gives a 1.9 s lifetime.
        pMain.startLifetimeMultiplier = duration - 0.1f;
        enemy = transform.GetComponent<Enemy>();
        enemy.FreezeMotion();
        yield return new WaitForSeconds(duration);
        enemy.UnfreezeMotion();
        DestroyImmediate(_particle.gameObject);
        DestroyImmediate(this);
    }
}
