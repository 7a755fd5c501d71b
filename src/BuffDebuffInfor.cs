/*
 * Serializable record of one buff or debuff's type, scope, value, tick rate and duration, all set
 * together through the constructor.
 */
using System;

[Serializable]
public class BuffDebuffInfor
{
    public BuffDebuffType Type;
    public BuffDebuffScope Scope;
    public float BValue;
    public float Rate;
    public float Duration;

    public BuffDebuffInfor(BuffDebuffType type, BuffDebuffScope scope, float bValue, float rate, float duration)
    {
        Type = type;
        Scope = scope;
        BValue = bValue;
        Rate = rate;
        Duration = duration;
    }
}
