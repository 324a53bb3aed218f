// Stand-in for Unity's ParticleSystem: its timing as the scripts read it; it draws nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public float startLifetime = 1f;

        /// <summary>
        /// Does nothing, unlike Unity, which starts the system playing.
        /// </summary>
        public void Play()
        {
        }
    }
}
