using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the hit, blood and appear effects at world positions: a spawned effect plays its particles
/// and goes back to its pool after effectLifetime seconds.
/// </summary>
public class EffectManager : MonoBehaviour
{
    public static EffectManager Instance { get; private set; }

    [SerializeField] private GameObject hitEffect;
    [SerializeField] private GameObject hitBloodEffect;
    [SerializeField] private GameObject appearEffect;
    [SerializeField] private float effectLifetime = 0.6f;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowHitEffect(Vector3 position)
    {
        Show(hitEffect, position, Vector3.one);
    }

    /// <summary>
    /// The scale's x (1 or -1) turns the splash away from the hero.
    /// </summary>
    public void ShowHitBloodEffect(Vector3 position, Vector3 scale)
    {
        Show(hitBloodEffect, position, scale);
    }

    public void ShowAppearEffect(Vector3 position)
    {
        Show(appearEffect, position, Vector3.one);
    }

    private void Show(GameObject prefab, Vector3 position, Vector3 scale)
    {
        if (prefab == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        GameObject effect = prefab.Spawn(transform);
        effect.transform.position = position;
        effect.transform.localScale = scale;
        foreach (ParticleSystem particle in effect.GetComponentsInChildren<ParticleSystem>())
        {
            particle.Play();
        }
        StartCoroutine(RecycleLater(effect));
    }

    private IEnumerator RecycleLater(GameObject effect)
    {
        yield return new WaitForSeconds(effectLifetime);
        effect.Recycle();
    }
}
