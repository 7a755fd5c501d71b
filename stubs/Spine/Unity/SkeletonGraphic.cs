// Stand-in for the Spine runtime's Spine.Unity.SkeletonGraphic: a skeleton drawn as UI (nothing is drawn
// here); it starts startingAnimation when it wakes and is advanced every frame by Time.deltaTime.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        [SpineAnimation] public string startingAnimation;
        public bool startingLoop;

        private AnimationState state;

        public AnimationState AnimationState => state ??= new AnimationState(null);

        private void Awake()
        {
            if (!string.IsNullOrEmpty(startingAnimation) && AnimationState.GetCurrent(0) == null)
            {
                AnimationState.SetAnimation(0, startingAnimation, startingLoop);
            }
        }

        private void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }
    }
}
