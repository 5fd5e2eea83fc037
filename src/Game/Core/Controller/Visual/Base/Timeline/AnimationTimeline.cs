using System;
using System.Collections.Generic;
using Common.Tools.Collections.List;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Base.Types;
using Modules.Game.Core.Controller.Visual.Base.Types;
using Modules.Game.Core.Service.Heartbeat;
using UnityEngine;

namespace Modules.Game.Core.Controller.Visual.Base.Timeline
{
    /// <summary>
    /// Ordered only by AtTime; entries with equal times have no fixed order after sorting.
    /// </summary>
    public struct TimelineEntry : IComparable<TimelineEntry>
    {
        public float             AtTime;
        public bool              IsCallback;
        public AnimationBase     Animation;
        public AnimationCallback Callback;

        public int CompareTo(TimelineEntry other) => AtTime.CompareTo(other.AtTime);
    }

    /// <summary>
    /// Animation that overlays a sequence of animations and callbacks.
    /// </summary>
    public class AnimationTimeline : AnimationBase
    {
        /// <summary>
        /// The authored entries; they stay unchanged across runs and are copied into the pending
        /// list on Start.
        /// </summary>
        private BetterList<TimelineEntry> _entries;

        private List<TimelineEntry>       _pendingEntries;
        private BetterList<TimelineEntry> _triggeredEntries;

        public AnimationTimeline(GameContext gameContext) : base(gameContext)
        {
            _entries          = new BetterList<TimelineEntry>();
            _pendingEntries   = new List<TimelineEntry>();
            _triggeredEntries = new BetterList<TimelineEntry>();
        }

        /// <summary>
        /// Inserts an animation at the beginning of the timeline.
        /// </summary>
        /// <param name="animation">Animation to prepend</param>
        /// <returns>Time when the animation will start</returns>
        public float Prepend(AnimationBase animation)
        {
            // Null animations are ignored and report time 0.
            if (animation == null) return 0;

            float time     = 0;
            float duration = animation.TotalDuration();

            var buffer = _entries.buffer;

            // Shift left all elements by duration.
            for (int i = 0, count = _entries.size; i < count; i++)
            {
                // Every existing entry moves later by the new animation's full length, e.g. an
                // entry at 1 s becomes 1.5 s after prepending a 0.5 s animation.
                buffer[i].AtTime += duration;
            }

            var newEntry = CreateTimelineEntry(time, animation, null);

            _entries.Add(newEntry);
            _duration += duration;

            return time;
        }

        /// <summary>
        /// Inserts a callback at the beginning of the timeline.
        /// </summary>
        /// <param name="callback">Callback to run at time 0</param>
        /// <returns>Callback time (0)</returns>
        public float PrependCallback(AnimationCallback callback)
        {
            // Unlike Prepend, nothing is shifted, so the callback shares time 0 with any existing
            // entry.
            if (callback == null) return 0;

            float time = 0;

            InsertCallback(time, callback);

            return time;
        }

        /// <summary>
        /// Appends an animation to the end of the timeline.
        /// </summary>
        /// <param name="animation">Animation to append</param>
        /// <returns>Time when the animation will start</returns>
        public float Append(AnimationBase animation)
        {
            if (animation == null) return 0;

            // Starts after the timeline's own delay plus its current duration, e.g. delay 0.2 and
            // duration 1 places the entry at 1.2 s.
            float time = _delay + _duration; // Animation start time.

            var entry = CreateTimelineEntry(time, animation, null);

            _entries.Add(entry);
            _duration += animation.TotalDuration();

            return time;
        }

        /// <summary>
        /// Appends a callback to the end of the timeline.
        /// </summary>
        /// <param name="callback">Callback to append</param>
        /// <returns>Callback time</returns>
        public float AppendCallback(AnimationCallback callback)
        {
            if (callback == null) return 0;

            float time = _delay + _duration; // Callback time.

            InsertCallback(time, callback);

            return time;
        }

        /// <summary>
        /// Inserts an animation at the given time (in seconds).
        /// The animation will start at that time.
        /// </summary>
        public float Insert(float time, AnimationBase animation)
        {
            if (animation == null) return 0;

            var entry = CreateTimelineEntry(time, animation, null);

            _entries.Add(entry);

            // Duration only grows; inserting inside the current span leaves it unchanged.
            _duration = Math.Max(_duration, time + animation.Delay + animation.Duration);

            return time;
        }

        /// <summary>
        /// Inserts a callback at the given time (in seconds).
        /// </summary>
        public float InsertCallback(float time, AnimationCallback callback)
        {
            if (callback == null) return 0;

            var entry = CreateTimelineEntry(time, null, callback);

            _entries.Add(entry);

            // A callback adds no length beyond its own time.
            _duration = Math.Max(_duration, time);

            return time;
        }

        public override void SetTickOnStart(bool tickOnStart)
        {
            base.SetTickOnStart(tickOnStart);
            
            // The setting is passed on to every child animation; callbacks are skipped.
            var buffer = _entries.buffer;
            
            for (int i = 0, count = _entries.size; i < count; i++)
            {
                var entry = buffer[i];

                var animation = entry.Animation;
                
                animation?.SetTickOnStart(tickOnStart);
            }
        }

        /// <summary>
        /// Returns the total timeline duration.
        /// </summary>
        public override float TotalDuration()
        {
            // Recomputed from the entries rather than from the stored duration, so children's
            // current delays and durations are used.
            float timelineDuration = 0;

            for (int i = 0, count = _entries.size; i < count; i++)
            {
                var entry = _entries[i];
                float at  = entry.AtTime;

                if (entry.IsCallback)
                {
                    timelineDuration = Mathf.Max(timelineDuration, at);
                }
                else
                {
                    var animation = entry.Animation;
                    timelineDuration = Math.Max(timelineDuration, at + animation.TotalDuration());
                }
            }

            return _delay + timelineDuration;
        }

        /// <summary>
        /// Starts the timeline.
        /// </summary>
        public override void Start()
        {
            // Each Start copies the entries again, so a timeline can be restarted without losing
            // its schedule.
            var buffer = _entries.buffer;

            for (int i = 0, count = _entries.size; i < count; i++)
            {
                _pendingEntries.Add(buffer[i]);
            }

            // Sắp xếp thời gian khởi chạy của các animation.
            _pendingEntries.Sort();

            // Tính toán lại các thời điểm khởi chạy nếu được đặt delay.
            _triggeredEntries.Clear();

            if (_delay > 0)
            {
                // The shifted value is made on a local copy and then written back to the list.
                for (int i = 0, count = _pendingEntries.Count; i < count; i++)
                {
                    var entry = _pendingEntries[i];
                    entry.AtTime += _delay;
                    _pendingEntries[i] = entry;
                }
            }

            Initialize();
            OnInitialize();

            // Both states are entered at once, so a timeline applies its delay only through entry
            // times, not through a Started wait.
            ChangeState(TaskState.Started);
            ChangeState(TaskState.Running);
            
            if (_tickOnStart) TickUpdate();
        }

        /// <summary>
        /// Stops the timeline and related entries.
        /// </summary>
        /// <param name="complete">Whether to complete the status</param>
        public override void Stop(bool complete)
        {
            // Stopping twice or after completion is ignored, so children are not stopped again.
            if (_state is TaskState.Stopped or TaskState.Completed) return;

            var buffer = _entries.buffer;

            for (int i = 0, count = _entries.size; i < count; i++)
            {
                var entry = buffer[i];

                var animation = entry.Animation;
                // Children are stopped with the same complete flag as the timeline.
                animation?.Stop(complete);
            }

            _pendingEntries.Clear();
            _triggeredEntries.Clear();

            base.Stop(complete);
        }

        protected override void Release()
        {
            _entries.Release();

            _pendingEntries.Clear();
            _triggeredEntries.Release();

            base.Release();
        }

        protected override void TickUpdate()
        {
            // Entries whose time has passed fire in time order, several in one tick if needed.
            if (_state != TaskState.Started && _state != TaskState.Running) return;

            // Update pending entries.
            while (_pendingEntries.Count > 0)
            {
                var entry = _pendingEntries[0]; // First.

                // Entry will not run at this time.
                if (entry.AtTime > _elapsedTime) break;

                _pendingEntries.RemoveAt(0);
                _triggeredEntries.Add(entry); // Move to triggered entries

                if (entry.IsCallback)
                {
                    var callback = entry.Callback;
                    callback?.Invoke(this);
                }
                else
                {
                    var animation = entry.Animation;
                    animation?.Start();
                }
            }

            TickEnter(HeartbeatService.DeltaTime); // New state.
            
            // Done only when the time has run out and every started child has finished.
            bool isCompleted = CheckCompletion();

            if (isCompleted) Stop(true);
        }

        protected override bool CheckCompletion()
        {
            bool isTimeCompleted = base.CheckCompletion();

            bool isCompleted = CheckEntriesCompletion();

            return isTimeCompleted && isCompleted;
        }

        private bool CheckEntriesCompletion()
        {
            // Trường hợp không có entry, hoàn thành ngay lập tức.
            if (_entries.size == 0) return true;

            // Completed when all pending entries are completed.
            if (_pendingEntries.Count > 0) return false;

            // Trường hợp không còn pending, chờ kiểm tra tất cả các entry đã được hoàn thành.
            var buffer = _triggeredEntries.buffer;
            
            for (int i = 0, count = _triggeredEntries.size; i < count; i++)
            {
                var entry = buffer[i];

                var animation = entry.Animation;

                // If any animation has not been completed, the timeline has not been completed either.
                if (animation is {State: not TaskState.Stopped and not TaskState.Completed}) return false;
            }

            return true;
        }

        private static TimelineEntry CreateTimelineEntry(float atTime, AnimationBase animation, AnimationCallback callback)
        {
            var entry = new TimelineEntry
            {
                AtTime     = atTime,
                IsCallback = callback != null,
                Animation  = animation,
                Callback   = callback
            };

            return entry;
        }
    }
}
