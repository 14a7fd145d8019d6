// Stand-in for Unity's UnityEngine.ParticleSystem (the engine is not among the sources): no particles, only
// whether it plays, its time, duration and start colour.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>
        /// A view of the system's main settings; setting a value on a copy sets it on the system.
        /// </summary>
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration
            {
                get => system.m_Duration;
                set => system.m_Duration = value;
            }
        }

        [SerializeField] private float m_Duration = 5f;

        public float time;
        public Color startColor = Color.white;

        public bool isPlaying { get; private set; }

        public MainModule main => new MainModule(this);

        /// <summary>
        /// Starts this system and, with children, every system below it.
        /// </summary>
        public void Play(bool withChildren = true) => SetPlaying(true, withChildren);

        public void Stop(bool withChildren = true) => SetPlaying(false, withChildren);

        private void SetPlaying(bool playing, bool withChildren)
        {
            foreach (var system in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
            {
                system.isPlaying = playing;
            }
        }
    }
}
