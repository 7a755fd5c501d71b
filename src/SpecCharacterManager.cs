using System;
using Sydelio.Common;
using UnityEngine;

/// <summary>
/// The damage of the equipped hero's sword hits: the sword's damage plus the hero's, a critical hit
/// by the sword's chance (plus the pet's bonus) multiplied by the sword's crit percent, and the pet's
/// extra damage on top, shown as a passive number. A sword that carries a debuff puts it on what it
/// touches.
/// </summary>
public class SpecCharacterManager : MonoBehaviour
{
    private int heroDamage;

    // The last hit computed by GetDmgWeapon, split for its damage numbers.
    private WeaponInfor lastWeapon;
    private float lastMainDamage;
    private float lastPassiveDamage;
    private bool lastCrit;

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener(EventID.OnTouchedEnemy, OnTouchedEnemy);
    }

    /// <summary>
    /// Reads the equipped hero when a game starts.
    /// </summary>
    public void Init()
    {
        var hero = DataManager.instance.GetCharacter(PrefData.CurrentCharacter);
        heroDamage = hero?.CurrentLevelInfor?.Dmg ?? 0;
        lastWeapon = null;
        EventDispatcher.AddListener(EventID.OnTouchedEnemy, OnTouchedEnemy);
    }

    /// <summary>
    /// The damage one hit of the weapon deals; with random set, the hit may be critical.
    /// </summary>
    public float GetDmgWeapon(WeaponInfor weapon, bool random)
    {
        var level = weapon?.GetCurrentLevelInfor();
        if (level == null)
        {
            lastWeapon = null;
            return 0f;
        }

        bool crit = random && Utilities.GetDecision(level.CritPercent + PrefData.CritPercentExtraPet);
        float main = weapon.GetDamage(crit) + heroDamage;
        if (crit)
        {
            main = main * (level.DmgCrit + PrefData.DmgCritExtraPet) / 100f;
        }

        lastWeapon = weapon;
        lastMainDamage = Mathf.Round(main);
        lastPassiveDamage = PrefData.DmgExtraPet;
        lastCrit = crit;
        return lastMainDamage + lastPassiveDamage;
    }

    /// <summary>
    /// The numbers of the weapon's last hit: the sword's part (normal or critical) and the pet's
    /// extra damage (passive). With no hit of that weapon pending, a new hit is rolled.
    /// </summary>
    public Tuple<float[], DamageTextType[]> GetArrayDmgAndCritWeapon(WeaponInfor weapon)
    {
        if (lastWeapon == null || lastWeapon != weapon)
        {
            GetDmgWeapon(weapon, true);
        }
        lastWeapon = null;

        var mainType = lastCrit ? DamageTextType.Crit : DamageTextType.Normal;
        if (lastPassiveDamage > 0)
        {
            return Tuple.Create(new[] { lastMainDamage, lastPassiveDamage },
                new[] { mainType, DamageTextType.Passive });
        }
        return Tuple.Create(new[] { lastMainDamage }, new[] { mainType });
    }

    /// <summary>
    /// The payload is { target, time, weapon id }: the equipped sword's debuff goes on the target.
    /// </summary>
    private void OnTouchedEnemy(object data)
    {
        var args = data as object[];
        if (args == null || args.Length == 0 || !PlayerController.Instance)
        {
            return;
        }
        var debuff = PlayerController.Instance.GetCharacterSword()?.BuffInfor;
        if (debuff == null || debuff.Scope == BuffDebuffScope.OWNER_ONLY || debuff.Scope == BuffDebuffScope.OWNER_ALLIES)
        {
            return;
        }

        if (args[0] is Boss boss && !boss.IsDead)
        {
            boss.TakeDebuff(debuff);
        }
        else if (args[0] is Enemy enemy && !enemy.IsDead)
        {
            enemy.TakeDebuff(debuff);
        }
    }
}
