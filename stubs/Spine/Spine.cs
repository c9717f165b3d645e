// Stand-in for Spine (Spine, Spine.Unity): the animation state a SkeletonGraphic runs on the player's clock; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        internal float time;
        internal bool loop;
    }

    public class AnimationState
    {
        // There is no skeleton data, so every animation lasts this long.
        internal const float AnimationDuration = 1f;

        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        // Raised when an entry stops playing: a one-shot animation has run its time, or another replaced it.
        public event TrackEntryDelegate End;

        readonly Dictionary<int, TrackEntry> m_Tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry old;
            if (m_Tracks.TryGetValue(trackIndex, out old) && End != null)
            {
                End(old);
            }
            return m_Tracks[trackIndex] = new TrackEntry { loop = loop };
        }

        internal void Update(float delta)
        {
            foreach (KeyValuePair<int, TrackEntry> track in new List<KeyValuePair<int, TrackEntry>>(m_Tracks))
            {
                TrackEntry entry = track.Value;
                entry.time += delta;
                if (!entry.loop && entry.time >= AnimationDuration)
                {
                    m_Tracks.Remove(track.Key);
                    if (End != null)
                    {
                        End(entry);
                    }
                }
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        readonly Spine.AnimationState m_State = new Spine.AnimationState();

        public Spine.AnimationState AnimationState { get { return m_State; } }

        void Update()
        {
            m_State.Update(Time.deltaTime);
        }
    }
}
