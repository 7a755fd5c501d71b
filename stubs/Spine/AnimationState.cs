// Stand-in for the Spine runtime's Spine.AnimationState: the animation playing on each track, its time,
// and the Complete events at each cycle's end. Advanced by Update (SkeletonAnimation and SkeletonGraphic
// call it every frame).
using System;

namespace Spine
{
    public class AnimationState
    {
        private const float DefaultDuration = 1;
        private const float Epsilon = 1e-5f;

        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        /// <summary>Fires after the entry's own Complete, for an entry on any track.</summary>
        public event TrackEntryDelegate Complete;

        private readonly ExposedList<TrackEntry> tracks = new ExposedList<TrackEntry>();

        // Where durations come from; null (or an unknown name) means DefaultDuration.
        internal SkeletonData data;

        internal AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        /// <summary>The entry of each track by index (null where a track is empty).</summary>
        public ExposedList<TrackEntry> Tracks => tracks;

        /// <summary>Starts the animation on that track from its beginning, replacing what played there.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (trackIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(trackIndex));
            }
            Animation animation = data?.FindAnimation(animationName) ?? new Animation { name = animationName, duration = DefaultDuration };
            TrackEntry entry = new TrackEntry { animation = animation, loop = loop };
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            tracks.Items[trackIndex] = entry;
            return entry;
        }

        /// <summary>The entry playing on that track, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < tracks.Count ? tracks.Items[trackIndex] : null;
        }

        /// <summary>Advances every track by delta seconds and fires Complete for each cycle that ended.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks.Items[i];
                if (entry == null)
                {
                    continue;
                }
                entry.trackTime += delta;
                int fires = CyclesDone(entry) - entry.completedCycles;
                for (int n = 0; n < fires; n++)
                {
                    entry.completedCycles++;
                    entry.RaiseComplete();
                    Complete?.Invoke(entry);
                }
            }
        }

        internal void ClearTrack(int trackIndex)
        {
            if (trackIndex >= 0 && trackIndex < tracks.Count)
            {
                tracks.Items[trackIndex] = null;
            }
        }

        // Cycles ended by the entry's time: a one-shot ends once; a looping one at each duration (every
        // update when it has no length).
        private static int CyclesDone(TrackEntry entry)
        {
            float duration = entry.animation?.duration ?? 0;
            if (!entry.loop)
            {
                return entry.trackTime >= duration - Epsilon ? 1 : 0;
            }
            if (duration <= 0)
            {
                return entry.completedCycles + 1;
            }
            return (int)Math.Floor((entry.trackTime + Epsilon) / duration);
        }
    }
}
