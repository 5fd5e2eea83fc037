// Stand-in for the Spine runtime (spine-csharp 3.4-era event API and Spine.Unity's SkeletonAnimation): an
// animation state that plays named animations for a fixed length of game time, raising the events that the skeleton
// data keys in an animation halfway through it and Complete at the end of each loop. No skeleton is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class EventData
    {
        public string Name { get; private set; }
        public EventData(string name) { Name = name; }
    }

    public class Event
    {
        public EventData Data { get; private set; }
        public Event(EventData data) { Data = data; }
    }

    public class ExposedList<T>
    {
        public T[] Items = new T[0];
        public int Count;

        internal void Set(int index, T item)
        {
            if (index >= Items.Length) System.Array.Resize(ref Items, index + 1);
            Items[index] = item;
            if (index >= Count) Count = index + 1;
        }
    }

    public class TrackEntry
    {
        internal float Elapsed;
        public string Animation { get; internal set; }
        public bool Loop { get; internal set; }
    }

    public class AnimationState
    {
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        /// <summary>Length of every animation, in seconds (no skeleton data is loaded).</summary>
        public static float AnimationLength = 1f;

        /// <summary>The events keyed in each animation of the skeleton data: animation name → event names.</summary>
        public readonly Dictionary<string, string[]> KeyedEvents = new Dictionary<string, string[]>();

        readonly Dictionary<int, int> _loops = new Dictionary<int, int>();

        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        public ExposedList<TrackEntry> Tracks { get; } = new ExposedList<TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { Animation = animationName, Loop = loop };
            Tracks.Set(trackIndex, entry);
            _loops[trackIndex] = 0;
            return entry;
        }

        internal void Update(float delta)
        {
            for (int i = 0; i < Tracks.Count; i++)
            {
                var entry = Tracks.Items[i];
                if (entry == null) continue;
                bool beforeHalf = entry.Elapsed < AnimationLength / 2;
                entry.Elapsed += delta;
                if (beforeHalf && entry.Elapsed >= AnimationLength / 2 && KeyedEvents.TryGetValue(entry.Animation, out string[] names))
                    foreach (string name in names) Event?.Invoke(this, i, new Event(new EventData(name)));
                if (entry.Elapsed < AnimationLength) continue;
                entry.Elapsed -= AnimationLength;
                _loops[i]++;
                Complete?.Invoke(this, i, _loops[i]);
                if (!entry.Loop && Tracks.Items[i] == entry) Tracks.Items[i] = null;
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState state = new Spine.AnimationState();

        void Update() { state.Update(Time.deltaTime); }
    }
}
