// Stand-in for the Unity 4 engine (UnityEngine): renderers, animations, particles and audio.
// Nothing is drawn or heard; each keeps its state so that a run can see it. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            m_Offsets[propertyName] = offset;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 offset;
            m_Offsets.TryGetValue(propertyName, out offset);
            return offset;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class AnimationClip : Object
    {
    }

    public class Animation : Behaviour
    {
        string m_Playing;

        /// <summary>
        /// Here any name plays and true is returned, and the clip counts as playing until another
        /// Play; Unity returns false for a clip the component lacks and ends clips that do not
        /// loop.
        /// </summary>
        public bool Play(string animation)
        {
            m_Playing = animation;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return m_Playing == name;
        }
    }

    public class ParticleEmitter : Component
    {
        public Vector3 worldVelocity;
        public int particleCount;

        public void ClearParticles()
        {
            particleCount = 0;
        }

        public void Emit()
        {
            particleCount++;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        // What PlayClipAtPoint played, with its volume: there is no audio device.
        public static readonly List<KeyValuePair<AudioClip, float>> playedAtPoint = new List<KeyValuePair<AudioClip, float>>();

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            playedAtPoint.Add(new KeyValuePair<AudioClip, float>(clip, volume));
        }
    }
}
