// Stand-in for Unity's legacy Animation: it keeps its state (clip, playing until the clip's length has
// passed) and moves nothing.
using StandIn;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        public bool playAutomatically = true;

        private float playingUntil = -1f;
        private readonly System.Collections.Generic.Dictionary<string, AnimationClip> clips = new System.Collections.Generic.Dictionary<string, AnimationClip>();

        public bool isPlaying
        {
            get { return Engine.time < playingUntil; }
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && playingName == name;
        }

        /// <summary>The clip of that name; the scene table names no clips, so one it lacks is blank art (length 0).</summary>
        public AnimationClip GetClip(string name)
        {
            AnimationClip named;
            if (!clips.TryGetValue(name, out named))
            {
                named = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
            }
            return named;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            clips[newName] = clip;
        }

        private string playingName;

        private float Length(string name)
        {
            AnimationClip named = GetClip(name);
            return named != null ? named.length : 0f;
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string name)
        {
            playingName = name;
            playingUntil = Engine.time + Length(name);
            return true;
        }

        public void PlayQueued(string name)
        {
            playingUntil = (isPlaying ? playingUntil : Engine.time) + Length(name);
            playingName = name;
        }

        public void Stop()
        {
            playingUntil = -1f;
        }

        public void Stop(string name)
        {
            if (playingName == name)
            {
                playingUntil = -1f;
            }
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    /// <summary>Unity's Random: seeded the same at each start, so runs repeat.</summary>
    public static class Random
    {
        private static readonly System.Random generator = new System.Random(0);

        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    /// <summary>An animation curve: its keys are art, blank here, and Unity evaluates a curve without keys as 0.</summary>
    public class AnimationCurve
    {
        public float Evaluate(float time)
        {
            return 0f;
        }
    }
}
