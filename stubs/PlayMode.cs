// Stand-in for the Unity engine's player loop and its static services (Time, Input, Debug, Resources):
// PlayMode.Reset starts a new scene, PlayMode.Step runs one frame as the editor's play mode does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayMode
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        public static void Reset()
        {
            objects.Clear();
            destroying.Clear();
            touching.Clear();
            Time.time = 0f;
        }

        // One frame: clock and Input, audio, triggers, Start and Update, then the destroys.
        public static void Step(float deltaTime, params KeyCode[] keys)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.keys = new HashSet<KeyCode>(keys);
            foreach (var source in Live<AudioSource>()) source.Advance(deltaTime);

            var colliders = Live<SphereCollider>();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; ++i)
            {
                for (int j = i + 1; j < colliders.Count; ++j)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    bool moving = a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null;
                    // Every overlapping pair counts here with no trigger flag, and the radius
                    // ignores the transform's scale, both unlike Unity.
                    if (moving && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius) now.Add((a, b));
                }
            }
            foreach (var (a, b) in now)
            {
                if (!touching.Contains((a, b)))
                {
                    Message(a, "OnTriggerEnter", b);
                    Message(b, "OnTriggerEnter", a);
                }
                Message(a, "OnTriggerStay", b);
                Message(b, "OnTriggerStay", a);
            }
            // A pair that stops overlapping gets no OnTriggerExit in this stub, where Unity sends
            // one.
            touching = now;

            var behaviours = Live<MonoBehaviour>();
            foreach (var b in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in behaviours.Where(b => b.started && b.gameObject.activeInHierarchy)) b.Send("Update");

            while (destroying.Count > 0)
            {
                var g = destroying[0];
                destroying.RemoveAt(0);
                if (g.destroyed) continue;
                var tree = g.Tree().ToList();
                foreach (var b in tree.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.awake).ToList()) b.Send("OnDestroy");
                g.transform.parent?.children.Remove(g.transform);
                foreach (var o in tree)
                {
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                    objects.Remove(o);
                }
            }
        }

        static List<T> Live<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

        static void Message(Component to, string message, SphereCollider other)
        {
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send(message, other);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { A, E, R, W }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        // Assets/Resources/<path>.<any extension> under the working directory, or null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine("Assets", "Resources");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
            // Any type other than TextAsset gives null in this stub, where Unity loads the asset
            // as that type.
            return file == null || systemTypeInstance != typeof(TextAsset) ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }
}
