using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

namespace Sydelio.CloudData
{
    public class CloudManager
    {
        public static CloudManager Instance { get; set; }
        public void SaveDataToCloud() { }
        public void FetchNewMessage(Action onFetched) { }
    }
}
