// Stand-in for the Spine runtime's Spine.Animation: an animation's name and its length in seconds
// (nothing is posed).
using System;

namespace Spine
{
    [Serializable]
    public class Animation
    {
        public string name;
        public float duration;
    }
}
