using UnityEngine;

namespace Sydelio.Common
{
    /// <summary>
    /// Base of every panel and popup. A HUD shows it (Show), keeps it on its stack and is told when
    /// it hides; Back is what the back key and the close button do, and by default hides the frame.
    /// </summary>
    public class MonoFrame : MonoBehaviour
    {
        [SerializeField] protected bool tapGroundToHide;
        [SerializeField] protected ButtonBase closeButton;

        private bool closing;

        /// <summary>Set when the frame is a clone of a prefab (Popup.Clone): it is destroyed when it hides.</summary>
        public bool IsInstance { get; set; }

        /// <summary>True while the frame is shown.</summary>
        public bool IsActive => gameObject.activeSelf;

        /// <summary>The HUD that showed the frame and hears its Show, Hide and Resume.</summary>
        internal IFrameListener Listener { get; set; }

        protected virtual void Start()
        {
            if (closeButton != null)
            {
                closeButton.onClick.AddListener(OnCloseClicked);
            }
        }

        public virtual void Show(object data = null, bool animated = true)
        {
            gameObject.SetActive(true);
            if (Listener != null)
            {
                Listener.OnShown(this);
            }
        }

        public virtual void Hide(bool animated = true)
        {
            gameObject.SetActive(false);
            if (IsInstance)
            {
                Destroy(gameObject);
            }
            if (Listener != null)
            {
                Listener.OnHide(this);
            }
        }

        public virtual void Back(bool animated = true)
        {
            HideOnce(animated);
        }

        /// <summary>The frame is on top again after the frame above it closed.</summary>
        public virtual void Resume(bool animated)
        {
            if (Listener != null)
            {
                Listener.OnResumed(this);
            }
        }

        /// <summary>
        /// Hides the frame unless it is already being hidden this way: a Hide override may show other
        /// frames and so make its HUD hide everything, this frame included, before its own Hide ends.
        /// </summary>
        internal void HideOnce(bool animated)
        {
            if (closing)
            {
                return;
            }
            closing = true;
            try
            {
                Hide(animated);
            }
            finally
            {
                closing = false;
            }
        }

        /// <summary>The dark background behind the frame was tapped.</summary>
        internal void OnGroundTapped()
        {
            if (tapGroundToHide)
            {
                HideOnce(true);
            }
        }

        private void OnCloseClicked()
        {
            Back();
        }
    }
}
