// Stand-in for Unity's legacy Animation: it keeps its state (clip, playing until the clip's length has
// passed) and moves nothing.
using StandIn;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;

        private float playingUntil = -1f;

        public bool isPlaying
        {
            get { return Engine.time < playingUntil; }
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && clip != null && clip.name == name;
        }

        public AnimationClip GetClip(string name)
        {
            return clip != null && clip.name == name ? clip : null;
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string name)
        {
            playingUntil = Engine.time + (clip != null && clip.name == name ? clip.length : 0f);
            return true;
        }

        public void PlayQueued(string name)
        {
            float length = clip != null && clip.name == name ? clip.length : 0f;
            playingUntil = (isPlaying ? playingUntil : Engine.time) + length;
        }

        public void Stop()
        {
            playingUntil = -1f;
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
}
