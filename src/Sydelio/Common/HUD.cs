/*
 * Each HUD keeps its own frame stack, a set of paused frames and the order in which frames were
 * shown. Static fields share state across all HUDs: the list of live HUDs, a show counter, and the
 * back-key decision for the current Unity frame. Show pauses or dismisses the top frame, pushes
 * the new one, becomes its listener, and then shows it. Frames report back through OnShown and
 * OnHide, which keep the stack in step and resume the frame below. The back-key decision is made
 * by whichever caller comes first each frame, either Update or Updated, and reused by the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Sydelio.Common
{
    /// <summary>
    /// Shows frames as a stack: the last shown is CurrentFrame. Showing a frame dismisses or pauses
    /// the current one; when the top frame hides, the one below it resumes. The back key goes to the
    /// top frame of whichever HUD showed its frame last, and a tap on the dark background hides a
    /// frame that allows it.
    /// </summary>
    public class HUD : MonoBehaviour, IFrameListener
    {
        /// <summary>
        /// Every awake HUD; the back key is resolved across this list.
        /// </summary>
        private static readonly List<HUD> huds = new List<HUD>();
        /// <summary>
        /// Shared by all HUDs and raised on every push, so shownAt values can be compared between
        /// HUDs.
        /// </summary>
        private static int showCount;
        /// <summary>
        /// The Time.frameCount of the last resolution; -1 makes the very first call resolve.
        /// </summary>
        private static int escapeFrame = -1;
        private static HUD escapeOwner;
        /// <summary>
        /// Together with escapeOwner, this is the result for the frame in escapeFrame.
        /// </summary>
        private static MonoFrame escapeTarget;

        [SerializeField] private Button background;

        /// <summary>
        /// Ordered from bottom to top; the last entry is the current frame.
        /// </summary>
        private readonly List<MonoFrame> frames = new List<MonoFrame>();
        /// <summary>
        /// Frames are compared by reference, not by any equality the frame type defines.
        /// </summary>
        private readonly HashSet<MonoFrame> paused = new HashSet<MonoFrame>(ReferenceEqualityComparer.Instance);
        /// <summary>
        /// The counter value at each frame's latest push; the back key goes to the HUD whose top
        /// frame has the highest value.
        /// </summary>
        private readonly Dictionary<MonoFrame, int> shownAt = new Dictionary<MonoFrame, int>(ReferenceEqualityComparer.Instance);
        /// <summary>
        /// True only while Show hides the current frame, so OnHide does not resume the frame below
        /// it.
        /// </summary>
        private bool dismissing;

        #region Properties

        public MonoFrame CurrentFrame
        {
            get
            {
                // Destroyed frames compare equal to null in Unity and are dropped on every read,
                // so a destroyed frame is never returned.
                frames.RemoveAll(f => f == null);
                return frames.Count > 0 ? frames[frames.Count - 1] : null;
            }
        }

        /// <summary>
        /// True in the frame in which the back key goes to this HUD's top frame, so that other HUDs
        /// leave that key press alone.
        /// </summary>
        public bool Updated
        {
            get
            {
                ResolveEscape();
                return escapeOwner == this;
            }
        }

        #endregion

        #region Unity

        private void Awake()
        {
            huds.Add(this);
            if (background != null)
            {
                background.onClick.AddListener(OnBackgroundTapped);
            }
            // The stack is still empty here, so the background starts hidden. Subclasses get
            // OnAwake after that.
            ShowBackground(frames.Count > 0);
            OnAwake();
        }

        private void Update()
        {
            ResolveEscape();
            // The target is captured before OnUpdate runs, and Back is called after it, and only
            // if the frame is still active.
            MonoFrame target = escapeOwner == this ? escapeTarget : null;
            OnUpdate();
            if (target != null && target.IsActive)
            {
                target.Back();
            }
        }

        private void OnDestroy()
        {
            huds.Remove(this);
        }

        protected virtual void OnAwake()
        {
        }

        protected virtual void OnUpdate()
        {
        }

        #endregion

        #region Frames

        /// <summary>
        /// A null frame is ignored. Showing the current frame again neither dismisses nor pauses
        /// it; it is only pushed and shown again. Pausing applies only when dismissCurrent is
        /// false, and the Add check makes OnPaused fire once per frame.
        /// </summary>
        public virtual void Show(MonoFrame frame, object data = null, bool animated = true, bool dismissCurrent = true, bool pauseCurrent = true)
        {
            if (frame == null)
            {
                return;
            }
            MonoFrame current = CurrentFrame;
            if (current != null && current != frame)
            {
                if (dismissCurrent)
                {
                    // The frame below the dismissed one stays paused: the new frame goes on top.
                    dismissing = true;
                    try
                    {
                        current.HideOnce(animated);
                    }
                    finally
                    {
                        dismissing = false;
                    }
                    // Forget is safe to repeat: it removes the frame from all three collections
                    // whether or not OnHide already did.
                    Forget(current);
                }
                else if (pauseCurrent && paused.Add(current))
                {
                    OnPaused(current);
                }
            }
            // The push comes before Show, so OnShown finds the frame already tracked and does not
            // push it twice. The listener is set before Show so the frame's callbacks reach this
            // HUD.
            Push(frame);
            frame.Listener = this;
            frame.Show(data, animated);
        }

        public bool Contains(MonoFrame frame)
        {
            return frame != null && frames.Contains(frame);
        }

        public void HideAll()
        {
            // The collections are emptied before any frame is hidden, so the OnHide calls find
            // nothing to resume. Frames are hidden from the top down, without animation.
            List<MonoFrame> shown = new List<MonoFrame>(frames);
            shown.Reverse();
            frames.Clear();
            paused.Clear();
            shownAt.Clear();
            foreach (MonoFrame frame in shown)
            {
                if (frame != null)
                {
                    frame.HideOnce(false);
                }
            }
            // Checked again because a frame being hidden may have pushed a new one through
            // OnShown.
            if (frames.Count == 0)
            {
                ShowBackground(false);
            }
        }

        public void ShowBackground(bool show)
        {
            if (background == null)
            {
                return;
            }
            background.gameObject.SetActive(show);
            MonoFrame top = CurrentFrame;
            // The reorder happens only when both share a parent; otherwise sibling order would not
            // put the background under the frame.
            if (show && top != null && top.transform.parent == background.transform.parent)
            {
                // The background sits just under the top frame.
                background.transform.SetAsLastSibling();
                top.transform.SetAsLastSibling();
            }
        }

        private void Push(MonoFrame frame)
        {
            // Removing before adding moves a frame that is already on the stack to the top and
            // clears its paused mark.
            frames.Remove(frame);
            paused.Remove(frame);
            frames.Add(frame);
            shownAt[frame] = ++showCount;
            ShowBackground(true);
        }

        private void Forget(MonoFrame frame)
        {
            frames.Remove(frame);
            paused.Remove(frame);
            shownAt.Remove(frame);
        }

        private void ResumeTop(bool animated)
        {
            MonoFrame top = CurrentFrame;
            // Only a frame that was paused gets Resume. A top frame that was covered with
            // pauseCurrent false gets nothing.
            if (top != null && paused.Remove(top))
            {
                top.Resume(animated);
            }
        }

        private void OnBackgroundTapped()
        {
            MonoFrame top = CurrentFrame;
            if (top != null)
            {
                // The frame decides whether a tap on the background hides it.
                top.OnGroundTapped();
            }
        }

        #endregion

        #region Back key

        /// <summary>
        /// Once a frame, before any HUD updates: when the back key was released, the HUD whose top
        /// frame was shown last takes it.
        /// </summary>
        private static void ResolveEscape()
        {
            // Only the first caller in a Unity frame does the work; later callers reuse
            // escapeOwner and escapeTarget.
            if (escapeFrame == Time.frameCount)
            {
                return;
            }
            escapeFrame = Time.frameCount;
            escapeOwner = null;
            escapeTarget = null;
            // The release of the key counts, not the press, and only in the frame in which it
            // happens.
            if (!Input.GetKeyUp(KeyCode.Escape))
            {
                return;
            }
            int latest = 0;
            foreach (HUD hud in huds)
            {
                if (hud == null || !hud.isActiveAndEnabled)
                {
                    continue;
                }
                MonoFrame top = hud.CurrentFrame;
                // Counters start at 1 and latest starts at 0, so any tracked active top frame can
                // win. Inactive HUDs and inactive top frames are skipped.
                if (top != null && top.IsActive && hud.shownAt.TryGetValue(top, out int at) && at > latest)
                {
                    latest = at;
                    escapeOwner = hud;
                    escapeTarget = top;
                }
            }
        }

        #endregion

        #region IFrameListener

        public virtual void OnShown(MonoFrame frame)
        {
            // A frame shown directly, not through Show, is still put on the stack.
            if (!frames.Contains(frame))
            {
                Push(frame);
            }
        }

        public virtual void OnHide(MonoFrame frame)
        {
            // wasTop is read before Forget changes the stack. For example, with A under B, hiding
            // B resumes A if A was paused, while hiding A leaves B as it is.
            bool wasTop = frame == CurrentFrame;
            Forget(frame);
            if (frames.Count == 0)
            {
                ShowBackground(false);
            }
            else if (wasTop && !dismissing)
            {
                ResumeTop(true);
            }
        }

        /// <summary>
        /// Hooks for subclasses; the base does nothing.
        /// </summary>
        public virtual void OnPaused(MonoFrame frame)
        {
        }

        public virtual void OnResumed(MonoFrame frame)
        {
        }

        #endregion
    }
}
