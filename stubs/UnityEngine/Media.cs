// Stand-in for Unity's sound and animation: AudioSource, AudioListener, Animation with named clips, Animator.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Engine.Print("audio play: " + name); }
        public void Stop() { if (isPlaying) Engine.Print("audio stop: " + name); isPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    [Serializable]
    public class AnimationState
    {
        public string name;
        public float speed = 1, time, length = 1;
        /// <summary>What the clip leaves on its object when played (set by the host; not copied).</summary>
        [NonSerialized] public Action pose;
    }

    public class Animation : Behaviour
    {
        public List<AnimationState> clips = new List<AnimationState>();
        public string lastPlayed;

        public AnimationState this[string name] { get { return clips.Find(c => c.name == name); } }

        public AnimationState AddClip(string clip, float length, Action pose = null)
        {
            var s = new AnimationState { name = clip, length = length, pose = pose };
            clips.Add(s);
            return s;
        }

        /// <summary>
        /// With no clip named, the first added clip plays here, whereas Unity plays the Animation's
        /// default clip.
        /// </summary>
        public bool Play() { return clips.Count > 0 && Play(clips[0].name); }
        public bool Play(string clip) { return Run("Play", clip); }
        /// <summary>
        /// Applies the clip's pose at once, exactly like Play, whereas Unity fades the new clip in
        /// over time.
        /// </summary>
        public void CrossFade(string clip) { Run("CrossFade", clip); }

        bool Run(string how, string clip)
        {
            AnimationState s = this[clip];
            Engine.Print("animation " + how + ": " + name + " " + clip + (s == null ? " (no such clip)" : ""));
            if (s == null) return false;
            lastPlayed = clip;
            s.pose?.Invoke();
            return true;
        }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggers = new List<string>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetTrigger(string name) { triggers.Add(name); }
    }
}
