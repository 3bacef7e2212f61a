// Stand-in for the Unity engine's built-in components that the scripts use: audio (AudioSource, AudioClip),
// trigger physics (SphereCollider, Rigidbody) and rendering (Renderer, Material). Audio prints what it plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        // A silent clip of that many samples.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            Debug.Log("play " + gameObject.name);
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }

        // At the clip's end it stops with time at the clip's length; with no clip it plays until Stop.
        internal void Advance(float deltaTime)
        {
            if (!isPlaying) return;
            time += deltaTime;
            if (clip != null && time >= clip.length)
            {
                time = clip.length;
                isPlaying = false;
            }
        }
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        Material own;

        // The renderer's own material instance.
        public Material material => own ??= new Material();
    }
}
