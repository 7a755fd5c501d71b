using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the damage numbers of a hit above its target, one every 0.1 s: a normal, critical or
/// passive number for each entry, stacked upward and alternating in x, each with a shorter delay.
/// </summary>
public class TextDamageController : MonoBehaviour
{
    public static TextDamageController instance;

    private void Awake()
    {
        instance = this;
    }

    public void ShowDamage(float[] damages, DamageTextType[] crits, Transform target, Vector3 scale)
    {
        if (damages == null || target == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        StartCoroutine(ShowNumbers(damages, crits, target.position, scale));
    }

    private IEnumerator ShowNumbers(float[] damages, DamageTextType[] crits, Vector3 origin, Vector3 scale)
    {
        var prefabs = Global.Instance.PrefabCache;
        for (int i = 0; i < damages.Length; i++)
        {
            var kind = crits != null && i < crits.Length ? crits[i] : DamageTextType.Normal;
            GameObject prefab = kind == DamageTextType.Crit ? prefabs.EnemyDamageCritTextEffect
                : kind == DamageTextType.Passive ? prefabs.EnemyDamagePassiveTextEffect
                : prefabs.EnemyDamageTextEffect;

            float x = i % 2 == 0 ? 0f : 0.4f;
            float y = i > 0 ? 2f + i : 2.2f;
            GameObject text = prefab.Spawn(GameManager.Instance.TextEffectAreaTran);
            text.transform.position = origin + new Vector3(x, y, -0.1f * i);
            text.name = kind + " damage text";
            text.GetComponent<TextDamage>().init((int)damages[i], 0.3f / (i + 1), scale);

            yield return new WaitForSeconds(0.1f);
        }
    }
}
