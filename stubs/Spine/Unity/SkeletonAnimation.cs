// Stand-in for the Spine runtime's Spine.Unity.SkeletonAnimation: a skeleton that plays AnimationName on
// track 0, advanced every frame by Time.deltaTime * timeScale.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : SkeletonRenderer
    {
        public bool loop;
        public float timeScale = 1;

        // The animation it starts with when it wakes (kept as the last name set).
        [SerializeField] [SpineAnimation] private string _animationName = "";

        private AnimationState state;

        public AnimationState AnimationState
        {
            get
            {
                state ??= new AnimationState(skeletonData);
                state.data = skeletonData;
                return state;
            }
        }

        /// <summary>
        /// The animation playing on track 0 ("" when none). Setting a new name starts it from the beginning
        /// with the current loop flag; setting the name that already plays does nothing; "" or null empties the track.
        /// </summary>
        public string AnimationName
        {
            get => AnimationState.GetCurrent(0)?.animation?.name ?? "";
            set
            {
                if ((value ?? "") == AnimationName)
                {
                    return;
                }
                _animationName = value ?? "";
                if (string.IsNullOrEmpty(value))
                {
                    AnimationState.ClearTrack(0);
                }
                else
                {
                    AnimationState.SetAnimation(0, value, loop);
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();
            if (!string.IsNullOrEmpty(_animationName) && AnimationState.GetCurrent(0) == null)
            {
                AnimationState.SetAnimation(0, _animationName, loop);
            }
        }

        private void Update()
        {
            AnimationState.Update(Time.deltaTime * timeScale);
        }
    }
}
