// Stand-in for the Spine runtime's inspector attributes (Spine.Unity.SpineAnimation, SpineEvent): they
// mark a string as an animation or event name and do nothing else.
using UnityEngine;

namespace Spine.Unity
{
    public class SpineAnimation : PropertyAttribute
    {
        public SpineAnimation(string startsWith = "", string dataField = "")
        {
        }
    }

    public class SpineEvent : PropertyAttribute
    {
        public SpineEvent(string startsWith = "", string dataField = "")
        {
        }
    }
}
