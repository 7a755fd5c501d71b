// Stand-in for the Spine runtime's Spine.SkeletonData: the animations a skeleton knows, by name, with
// their durations (an animation it does not know lasts 1 second).
using System;
using System.Collections.Generic;

namespace Spine
{
    [Serializable]
    public class SkeletonData
    {
        public List<Animation> animations = new List<Animation>();

        /// <summary>The animation of that name, or null.</summary>
        public Animation FindAnimation(string name)
        {
            return animations.Find(a => a != null && a.name == name);
        }
    }
}
