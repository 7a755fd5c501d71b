using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class SmoothFollow : UnityEngine.MonoBehaviour
{
    public Transform Target;
    public Vector2 DiffFollow;
    public bool IsFly;
    public Action OnFinishFollow;
}
