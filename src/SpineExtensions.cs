using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public static class SpineExtensions
{
    public static void SetAnimation(this Spine.Unity.SkeletonAnimation anim, string name, float timeScale, bool loop) { }
}
