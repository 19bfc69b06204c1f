// Stand-in for Unity's engine, not Unity itself: cameras, renderers, particles, animation and
// audio hold their settings and state but draw and play nothing. Animator triggers and sounds are
// written to the log, which is the console's view of them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        private Material m_material;

        public Material material
        {
            get
            {
                if (m_material == null)
                {
                    m_material = new Material { name = name + " material" };
                }
                return m_material;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        private float m_startLifetime = 5f;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public struct MainModule
        {
            private readonly ParticleSystem m_system;

            internal MainModule(ParticleSystem system)
            {
                m_system = system;
            }

            public MinMaxCurve startLifetime
            {
                get { return m_system.m_startLifetime; }
                set { m_system.m_startLifetime = value.constant; }
            }
        }

        public struct MinMaxCurve
        {
            public float constant;

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve { constant = constant };
            }
        }
    }

    /// <summary>
    /// Legacy animation: remembers which clip plays.
    /// </summary>
    public class Animation : Behaviour
    {
        private string m_playing;

        public bool Play(string animation)
        {
            m_playing = animation;
            return true;
        }

        public bool IsPlaying(string animation)
        {
            return m_playing == animation;
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
            Debug.Log("Animator " + gameObject.name + ": trigger " + name);
        }

        public void SetBool(string name, bool value)
        {
            m_bools[name] = value;
            Debug.Log("Animator " + gameObject.name + ": " + name + " " + (value ? "true" : "false"));
        }

        public bool GetBool(string name)
        {
            bool value;
            return m_bools.TryGetValue(name, out value) && value;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// A blank clip: the host's placeholder for the game's sounds.
        /// </summary>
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
        public float pitch = 1f;
        private bool m_playing;

        public bool isPlaying
        {
            get { return m_playing; }
        }

        /// <summary>
        /// Nothing plays without a clip.
        /// </summary>
        public void Play()
        {
            if (clip != null)
            {
                m_playing = true;
                Debug.Log("Sound: " + clip.name + " plays on " + name);
            }
        }

        public void Stop()
        {
            m_playing = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("Sound: " + clip.name + " plays at " + position);
        }
    }
}
