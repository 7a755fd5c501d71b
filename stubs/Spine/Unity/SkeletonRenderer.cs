// Stand-in for the Spine runtime's Spine.Unity.SkeletonRenderer: a skeleton on a game object (drawn by
// its MeshRenderer in the engine; nothing is drawn here), with the animation data it knows.
using UnityEngine;

namespace Spine.Unity
{
    [RequireComponent(typeof(MeshRenderer))]
    public class SkeletonRenderer : MonoBehaviour
    {
        public Skeleton skeleton = new Skeleton();
        /// <summary>Animation durations by name; an animation not listed lasts 1 second.</summary>
        public SkeletonData skeletonData = new SkeletonData();

        // The engine adds a required component; the engine stand-in does not, so it is added here.
        protected virtual void Awake()
        {
            if (GetComponent<MeshRenderer>() == null)
            {
                gameObject.AddComponent<MeshRenderer>();
            }
        }
    }
}
