/*
 * Burns the Enemy on the same object. SetInfor restarts OnBurn, which spawns a burn particle under
 * this object if none exists. It then calls TakeDamage every rate seconds while elapsed time is
 * below duration, and finally destroys the particle and this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BurnDebuff : MonoBehaviour
{
    float _duration;
    bool _started;
    GameObject _particle;
    Coroutine _burnRoutine;

    public void SetInfor(float duration, float rate, float hpPerRate)
    {
        // A restart keeps the existing particle but begins the timer again from zero.
        if (_burnRoutine != null) StopCoroutine(_burnRoutine);
        _burnRoutine = StartCoroutine(OnBurn(duration, rate, hpPerRate));
    }

    void Reset()
    {

    }

    IEnumerator OnBurn(float duration, float rate, float hpPerRate)
    {
        if (_particle == null)
        {
            _particle = ObjectPoolExtensions.Spawn(Global.Instance.PrefabCache.BurnDebuff, transform.position);
            _particle.transform.parent = this.transform;
        }
        float timeRun = 0f;
        Enemy enemy = transform.GetComponent<Enemy>();
        while (timeRun < duration)
        {
            enemy.TakeDamage(hpPerRate);
            timeRun += rate;
            yield return Yielder.Get(rate);
        }
        DestroyImmediate(_particle.gameObject);
        DestroyImmediate(this);
    }
}
