// Stand-in for Unity's Time: each frame advances game time by a fixed step, so runs repeat.
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.FrameStep; }
        }

        public static float time
        {
            get { return Engine.time; }
        }

        public static float realtimeSinceStartup
        {
            get { return Engine.time; }
        }
    }
}
