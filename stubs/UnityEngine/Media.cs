// Stand-in for the Unity engine (UnityEngine): animation clips with their events, and sound.
// No curve is animated and no sound is heard: a clip's time runs and its events fire; a sound's
// time runs while it plays, and what starts is printed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent e) { events.Add(e); }
    }

    /// <summary>Plays one named clip at a time; its events call that method on the object's behaviours.</summary>
    public class Animation : Behaviour
    {
        internal List<AnimationClip> clips = new List<AnimationClip>();
        public AnimationClip clip;
        AnimationClip playing, last;
        float time;

        public bool isPlaying { get { return playing != null; } }
        /// <summary>The clip playing, or the one that played last and left its end pose.</summary>
        public string current { get { return last == null ? null : last.name + (playing == null ? " (ended)" : ""); } }

        public void AddClip(AnimationClip c, string newName)
        {
            c.name = newName;
            clips.Add(c);
            if (clip == null) clip = c;
        }

        public bool Play() { return Start(clip); }
        public bool Play(string animation) { return Start(clips.Find(c => c.name == animation)); }
        public void Stop() { playing = null; }

        bool Start(AnimationClip c)
        {
            if (c == null) return false;
            playing = last = c;
            time = 0;
            Fire(-1);
            return true;
        }

        void Fire(float from)
        {
            foreach (AnimationEvent e in playing.events.ToArray())
                if (e.time > from && e.time <= time && playing != null) gameObject.SendMessage(e.functionName);
        }

        internal override void EngineUpdate(float dt)
        {
            if (playing == null) return;
            AnimationClip c = playing;
            float from = time;
            time += dt;
            if (time >= c.length) time = c.length;
            Fire(from);
            if (playing == c && time >= c.length) playing = null;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float time;
        bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            time = 0;
            Debug.Log("music: " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (playing) Debug.Log("music stopped");
            playing = false;
            time = 0;
        }

        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c != null) Debug.Log("sound: " + c.name);
        }

        internal override void EngineUpdate(float dt)
        {
            if (!playing) return;
            time += dt;
            if (time < clip.length) return;
            if (loop) time -= clip.length;
            else { playing = false; time = 0; }
        }
    }
}
