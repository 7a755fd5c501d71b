/*
 * Deals periodic damage to the Enemy on the same object and shows a particle effect parented to
 * it. SetInfor stops any running routine and discards the old particle, then starts OnBleeding.
 * OnBleeding calls TakeDamage every rate seconds until the duration is used up, then destroys the
 * particle and this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BleedingDebuff : MonoBehaviour
{
    float _duration;
    bool _started;
    GameObject _particleGameobject;
    ParticleSystem _particle;
    Coroutine _bleedingRoutine;

    /// <summary>
    /// Calling again destroys the current particle after 0.1 s and starts a new bleeding run with a
    /// new one.
    /// </summary>
    public void SetInfor(float duration, float rate, float hpPerRate)
    {
        Reset();
        _bleedingRoutine = StartCoroutine(OnBleeding(duration, rate, hpPerRate));
    }

    void Reset()
    {
        if (_particleGameobject)
        {
            Destroy(_particleGameobject.gameObject, 0.1f);
            _particleGameobject = null;
        }
        if (_bleedingRoutine != null) StopCoroutine(_bleedingRoutine);
    }

    public void EndOnBleeding()
    {
        if (_bleedingRoutine != null) StopCoroutine(_bleedingRoutine);
    }

    IEnumerator OnBleeding(float duration, float rate, float hpPerRate)
    {
        if (_particleGameobject == null)
        {
            _particleGameobject = ObjectPoolExtensions.Spawn(Global.Instance.PrefabCache.BleedingDebuff, transform.position);
            _particleGameobject.transform.parent = this.transform;
            _particle = _particleGameobject.GetComponent<ParticleSystem>();
        }
        Enemy enemy = transform.GetComponent<Enemy>();
        float timeRun = 0f;
        // A duration of -1 loops until the object goes inactive or the routine is stopped. With
        // duration 3 and rate 1, ticks happen at timeRun 0, 1 and 2.
        while (timeRun < duration || duration == -1)
        {
            // Breaking out on deactivation still runs the cleanup after the loop.
            if (!this.gameObject.activeInHierarchy || this.gameObject == null) { break; }
            if (_particle != null)
            {
                _particleGameobject.GetComponent<ParticleSystem>().Play();
            }
            enemy.TakeDamage(hpPerRate);
            timeRun += rate;
            yield return Yielder.Get(rate);
        }
        if (this.gameObject == null) yield break;
        DestroyImmediate(_particleGameobject.gameObject);
        DestroyImmediate(this);
    }
}
