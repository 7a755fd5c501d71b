/*
 * init restarts Play, which shows the number only after delay, tweens it up by riseHeight over
 * duration, then recycles the object.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// One floating damage number: it appears after its delay, rises and goes back to its pool.
/// </summary>
public class TextDamage : MonoBehaviour
{
    public int number;
    public float delay;

    [SerializeField] private TMP_Text txtNumber;
    [SerializeField] private float riseHeight = 1f;
    [SerializeField] private float duration = 0.6f;

    public void init(int number, float delay, Vector3 scale)
    {
        this.number = number;
        this.delay = delay;
        transform.localScale = scale;
        // Stops an earlier Play on a reused object, whose Recycle would otherwise cut this one
        // short.
        StopAllCoroutines();
        StartCoroutine(Play());
    }

    private IEnumerator Play()
    {
        // Clears the last value while the delay runs.
        txtNumber.text = string.Empty;
        yield return new WaitForSeconds(delay);
        txtNumber.text = number.ToString();
        transform.DOMoveY(transform.position.y + riseHeight, duration);
        yield return new WaitForSeconds(duration);
        gameObject.Recycle();
    }
}
