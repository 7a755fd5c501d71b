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
    public class HUD : UnityEngine.MonoBehaviour, Sydelio.Common.IFrameListener
    {
        public MonoFrame CurrentFrame { get; set; }
        public bool Updated { get; set; }
        protected virtual void OnAwake() { }
        protected virtual void OnUpdate() { }
        public virtual void Show(MonoFrame frame, object data = null, bool animated = true, bool dismissCurrent = true, bool pauseCurrent = true) { }
        public bool Contains(MonoFrame frame) { return default; }
        public void HideAll() { }
        public void ShowBackground(bool show) { }
        public virtual void OnShown(MonoFrame frame) { }
        public virtual void OnHide(MonoFrame frame) { }
        public virtual void OnPaused(MonoFrame frame) { }
        public virtual void OnResumed(MonoFrame frame) { }
    }
}
