// Stand-in for Unity's UnityEngine.AudioClip and UnityEngine.AudioSource (the engine is not among the
// sources): no sound; when a clip starts being heard (Play or PlayOneShot while not muted, or mute switched
// off while playing) a line "[audio] <clip name>" goes to standard output.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        [SerializeField] private bool m_Mute;

        [field: NonSerialized]
        public bool isPlaying { get; private set; }

        public bool mute
        {
            get => m_Mute;
            set
            {
                if (m_Mute && !value && isPlaying)
                {
                    Heard(clip);
                }
                m_Mute = value;
            }
        }

        /// <summary>
        /// Plays clip (from the start if it was playing); without a clip nothing plays.
        /// </summary>
        public void Play()
        {
            isPlaying = clip != null;
            if (isPlaying && !m_Mute)
            {
                Heard(clip);
            }
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// Plays the clip once over whatever this source plays.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip != null && !m_Mute)
            {
                Heard(clip);
            }
        }

        private static void Heard(AudioClip clip)
        {
            Console.WriteLine("[audio] " + clip.name);
        }
    }
}
