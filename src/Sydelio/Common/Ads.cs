using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

namespace Sydelio.Common
{
    public static class Ads
    {
        public static void ShowRewardVideo(string placement, Action onCompleted, Action onSkipOrFailed = null, double delayOpen = 0d, double delayAction = 0d) { }
        public static void ShowInterstitialWithPercent(int percent, string placement = "", Action callback = null, double delay = 0d) { }
    }
}
