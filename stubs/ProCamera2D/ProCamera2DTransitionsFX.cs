// Stand-in for the ProCamera2D plug-in's screen transition effect (ProCamera2DTransitionsFX): nothing is
// drawn; Covered says whether the screen is hidden (TransitionExit covers it, TransitionEnter uncovers it).
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DTransitionsFX : MonoBehaviour
    {
        /// <summary>True after TransitionExit (the screen is covered), false after TransitionEnter.</summary>
        public bool Covered;

        /// <summary>The last ProCamera2DTransitionsFX woken (set in Awake, cleared when it is destroyed).</summary>
        public static ProCamera2DTransitionsFX Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            if (ReferenceEquals(Instance, this))
            {
                Instance = null;
            }
        }

        /// <summary>The scene comes into view: the screen is uncovered.</summary>
        public void TransitionEnter()
        {
            Covered = false;
        }

        /// <summary>The scene leaves view: the screen is covered.</summary>
        public void TransitionExit()
        {
            Covered = true;
        }
    }
}
