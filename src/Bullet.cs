using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class Bullet : UnityEngine.MonoBehaviour
{
    protected float speed;
    protected bool goRight;
    protected Boss ownerBoss;
    protected virtual void DoMove() { }
    public virtual void InpactOnPlayer() { }
}
