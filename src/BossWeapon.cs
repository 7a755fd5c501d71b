using UnityEngine;

/// <summary>
/// Base of the weapons a boss throws: the hero it touches takes Damage (PlayerController reads it),
/// by default the damage of the boss on the scene.
/// </summary>
public class BossWeapon : MonoBehaviour
{
    [SerializeField] private int damage;

    public int Damage => damage > 0 ? damage : (Boss.instance != null && Boss.instance.info != null ? Boss.instance.info.Damage : 0);
}
