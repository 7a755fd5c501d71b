using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

namespace Sydelio.SwordMan.UI
{
    public class AchievementStarGroup : UnityEngine.MonoBehaviour
    {
        public void SetStar(int current, int total) { }
    }
}
