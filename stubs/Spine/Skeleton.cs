// Stand-in for the Spine runtime's Spine.Skeleton: only the flip flags (nothing is drawn).
namespace Spine
{
    public class Skeleton
    {
        public bool flipX;
    }
}
