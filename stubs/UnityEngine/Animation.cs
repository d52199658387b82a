// Stand-in for Unity's Animator, AnimationClip, AnimationEvent and legacy Animation. The host gives
// an Animator its clips by state or trigger name; a clip has a length and events at times, each a
// message or a named child's collider switched on or off.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public string functionName;
        public float time;
        /// <summary>Host-side: instead of a message, switch this child's collider.</summary>
        internal string colliderChild;
        internal bool colliderOn;
    }

    public sealed class AnimationClip : Object
    {
        public float length;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public AnimationClip(string name, float length) { this.name = name; this.length = length; }

        public void AddEvent(AnimationEvent evt) { events.Add(evt); events.Sort((a, b) => a.time.CompareTo(b.time)); }

        /// <summary>Host-side: the named child's collider is switched on or off at time.</summary>
        public void SetCollider(float time, string child, bool on) => AddEvent(new AnimationEvent { time = time, colliderChild = child, colliderOn = on });
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        AnimationClip current;
        float clipTime;
        int nextEvent;

        internal override void OnClone() { bools = new Dictionary<string, bool>(bools); }

        /// <summary>Host-side: the clip played by Play(state) or SetTrigger(trigger).</summary>
        public void AddClip(string stateOrTrigger, AnimationClip clip) { clips[stateOrTrigger] = clip; }

        public void Play(string stateName) => Enter(stateName);
        public void SetTrigger(string name) => Enter(name);
        public void SetBool(string name, bool value) { bools[name] = value; }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) =>
            current == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = current } };

        void Enter(string name)
        {
            // A trigger without a clip makes no transition, and a clip still playing is not restarted.
            if (!clips.TryGetValue(name, out AnimationClip clip) || (clip == current && clipTime < clip.length)) return;
            if (current != null)
            {
                foreach (AnimationEvent e in current.events.Where(e => e.colliderChild != null && e.colliderOn)) SwitchCollider(e.colliderChild, false);
            }
            current = clip;
            clipTime = 0;
            nextEvent = 0;
        }

        void SwitchCollider(string child, bool on)
        {
            Collider2D c = FindChild(transform, child)?.GetComponent<Collider2D>();
            if (c != null) c.enabled = on;
        }

        static Transform FindChild(Transform t, string name)
        {
            foreach (Transform child in t.children)
            {
                if (child.gameObject.name == name) return child;
                Transform deeper = FindChild(child, name);
                if (deeper != null) return deeper;
            }
            return null;
        }

        internal void Advance(float dt)
        {
            if (current == null) return;
            AnimationClip playing = current;
            clipTime += dt;
            while (current == playing && nextEvent < playing.events.Count && playing.events[nextEvent].time <= clipTime + 1e-5f && Alive)
            {
                AnimationEvent e = playing.events[nextEvent++];
                if (e.colliderChild != null) SwitchCollider(e.colliderChild, e.colliderOn);
                else Engine.SendMessage(gameObject, e.functionName);
            }
        }
    }

    /// <summary>Legacy animation: Play only records that it played.</summary>
    public class Animation : Behaviour
    {
        public bool isPlaying;
        public bool Play() { isPlaying = true; return true; }
    }
}
