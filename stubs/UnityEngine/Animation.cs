/*
 * Stand-in for Unity's Animator and legacy Animation. Clips are scene data: the host names, per
 * state or trigger, a length and the methods that its animation events call at the end, which are
 * then sent with SendMessage to the object. Nothing is drawn.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class AnimationClip : Object
    {
        public float length;
        public string[] events;
        public bool loop;

        public AnimationClip(float length, params string[] events)
        {
            this.length = length;
            this.events = events;
        }
    }

    /// <summary>Plays one clip at a time and fires its events when it ends.</summary>
    public abstract class ClipPlayer : Behaviour
    {
        public Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        /// <summary>The clip that plays by itself once the object is live, as an entry state does.</summary>
        public string defaultState;
        [NonSerialized] bool entered;
        [NonSerialized] internal string current;
        [NonSerialized] internal float clipTime;

        /// <summary>An object switched off starts over from its default state when it comes back.</summary>
        internal void Rewind()
        {
            entered = false;
            current = null;
        }

        internal void Begin(string clip, float normalizedTime)
        {
            clips.TryGetValue(clip, out var data);
            current = clip;
            clipTime = data == null ? 0f : Mathf.Clamp01(normalizedTime) * data.length;
        }

        internal abstract float TimeStep { get; }

        internal abstract void Ended();

        internal void Advance()
        {
            if (!entered && defaultState != null && gameObject.activeInHierarchy)
            {
                entered = true;
                Begin(defaultState, 0f);
            }
            if (current == null || !enabled || !gameObject.activeInHierarchy) return;
            if (!clips.TryGetValue(current, out var clip))
            {
                Ended();
                return;
            }
            clipTime += TimeStep;
            if (clipTime < clip.length) return;
            if (clip.loop) clipTime -= clip.length;
            else Ended();
            foreach (var e in clip.events) SendMessage(e);
        }
    }

    public class Animator : ClipPlayer
    {
        public AnimatorUpdateMode updateMode;

        public bool isInitialized { get { return gameObject.activeInHierarchy; } }

        internal override float TimeStep { get { return updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime; } }

        internal override void Ended() { current = null; }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { Begin(stateName, normalizedTime); }

        /// <summary>A trigger starts the clip of its name; one with no clip changes nothing.</summary>
        public void SetTrigger(string name)
        {
            if (clips.ContainsKey(name)) Begin(name, 0f);
        }

        public void ResetTrigger(string name) { }

        /// <summary>Starts clip "name=value" (e.g. "Idle=False") when nothing else plays.</summary>
        public void SetBool(string name, bool value)
        {
            string clip = name + "=" + value;
            if (current != null && current.StartsWith(name + "=") && current != clip) current = null;
            if (current == null && clips.ContainsKey(clip)) Begin(clip, 0f);
        }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
    }

    public class Animation : ClipPlayer
    {
        [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] readonly Queue<string> queued = new Queue<string>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var state)) states[name] = state = new AnimationState { name = name };
                return state;
            }
        }

        public bool isPlaying { get { return current != null; } }

        internal override float TimeStep { get { return Time.deltaTime * this[current].speed; } }

        internal override void Ended()
        {
            current = null;
            if (queued.Count > 0) Begin(queued.Dequeue(), 0f);
        }

        public bool Play(string animation)
        {
            queued.Clear();
            Begin(animation, 0f);
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }

        public AnimationState CrossFadeQueued(string animation)
        {
            if (current == null) Begin(animation, 0f);
            else queued.Enqueue(animation);
            return this[animation];
        }
    }
}
