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
    public class MonoFrame : UnityEngine.MonoBehaviour
    {
        public bool IsInstance { get; set; }
        public bool IsActive { get; set; }
        protected bool tapGroundToHide;
        protected ButtonBase closeButton;
        protected virtual void Start() { }
        public virtual void Show(object data = null, bool animated = true) { }
        public virtual void Hide(bool animated = true) { }
        public virtual void Back(bool animated = true) { }
        public virtual void Resume(bool animated) { }
    }
}
