// Stand-in for Unity's coroutine types: what a coroutine may yield, and the handle StartCoroutine returns.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object waitingFor;
        internal int resumeFrame;
        internal bool finished;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;

        public bool isDone
        {
            get { return done; }
        }

        /// <summary>
        /// Only 0 or 1 here, with no steps in between; in Unity, progress climbs while the
        /// operation is still running.
        /// </summary>
        public float progress
        {
            get { return done ? 1f : 0f; }
        }
    }
}
