// Stand-in for the Spine runtime's Spine.TrackEntry: one animation playing on one track of an
// AnimationState, with its time and its Complete event.
namespace Spine
{
    public class TrackEntry
    {
        public Animation animation;
        public bool loop;
        public float trackTime;

        /// <summary>Fires at the end of each cycle: once for a one-shot animation, at every loop end for a looping one.</summary>
        public event AnimationState.TrackEntryDelegate Complete;

        // Cycles already reported through Complete.
        internal int completedCycles;

        internal void RaiseComplete()
        {
            Complete?.Invoke(this);
        }
    }
}
