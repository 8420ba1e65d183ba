// Stand-in for the Unity engine (UnityEngine), not Unity itself: only what the game's scripts call, on one scene
// that a driver runs frame by frame through Engine. No rendering, gravity, contact detection, input or sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion { public static Quaternion identity => default; }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Clones the object with its children; only public fields carry over, as Unity serialises them.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            Component part = original as Component;
            GameObject source = part?.gameObject ?? original as GameObject;
            GameObject clone = Clone(source, source.name + "(Clone)");
            clone.transform.position = position;
            return (T)(part == null ? clone : (Object)clone.components[source.components.IndexOf(part)]);
        }

        static GameObject Clone(GameObject source, string name)
        {
            var clone = new GameObject(name) { tag = source.tag };
            clone.SetActive(source.activeSelf);
            foreach (Component c in source.components)
            {
                Component copy = c is Transform ? clone.transform : (Component)Activator.CreateInstance(c.GetType());
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    f.SetValue(copy, f.GetValue(c));
                if (copy != clone.transform) clone.Add(copy);
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, child.name).transform.SetParent(clone.transform);
            return clone;
        }

        /// <summary>A GameObject leaves the scene at the end of the frame; a component is removed at once.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Engine.doomed.Add(go);
            else if (obj is Component c) c.gameObject.components.Remove(c);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            (c as MonoBehaviour)?.Call("Awake");
            return c;
        }

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(o => o.tag == tag && o.activeSelf);

        /// <summary>Calls the method, private ones too, on each script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no script has is ignored here, whereas Unity's SendMessage by
            // default logs an error that the message had no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();

        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation) => position += translation;
        /// <summary>
        /// The transform is only added to the new parent's children and stays in any earlier
        /// parent's list, unlike Unity, where reparenting moves it out of the old parent.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        readonly List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)>();

        /// <summary>Runs the routine to its first yield; a WaitForSeconds resumes it after that much scene time.</summary>
        public void StartCoroutine(IEnumerator routine) => Guard(() =>
        {
            // A routine started from Start or Update that yields null or anything but
            // WaitForSeconds is due at once and resumes in the same frame's Resume step, whereas
            // Unity waits until the next frame. Unlike Unity, no Coroutine is returned.
            if (routine.MoveNext()) waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        });

        internal void Resume()
        {
            foreach (var w in waiting.Where(w => w.at <= Time.time).ToList())
            {
                waiting.Remove(w);
                StartCoroutine(w.routine);
            }
        }

        internal void Call(string method, object arg = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Guard(() => m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }));
        }

        /// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogError(e is TargetInvocationException t ? t.InnerException : e); }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        /// <summary>One fixed physics step (0.02 s) of the force.</summary>
        public void AddForce(Vector2 force) => velocity += force * (0.02f / mass);
    }

    public class Collider2D : Behaviour { }
    public class PolygonCollider2D : Collider2D { }
    public class Animator : Behaviour { }

    public class Collision2D { public Collider2D collider; }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(
            (2 * p.x / Screen.width - 1) * orthographicSize * Screen.width / Screen.height,
            (2 * p.y / Screen.height - 1) * orthographicSize, p.z);
    }

    /// <summary>
    /// Fixed at 1920 by 1080 here, while Unity reports the actual screen or window size.
    /// </summary>
    public static class Screen { public static int width = 1920, height = 1080; }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class AudioClip : Object { }

    /// <summary>There is no sound device: a source only records whether it is playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>Not Unity's API: the engine's part that a driver takes, one scene run a frame at a time.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        public static IReadOnlyList<GameObject> Objects => scene;

        /// <summary>Start, Update, motion, coroutines, then the removals of the frame.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in Scripts().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (MonoBehaviour b in Scripts()) b.Call("Update");
            // Bodies move here after Update, whereas Unity runs its physics step before Update.
            foreach (GameObject go in scene)
                if (go.GetComponent<Rigidbody2D>() is Rigidbody2D rb) go.transform.position += rb.velocity * deltaTime;
            foreach (MonoBehaviour b in Scripts()) b.Resume();
            while (doomed.Count > 0)
            {
                GameObject go = doomed[0];
                doomed.RemoveAt(0);
                foreach (GameObject d in Tree(go).Where(scene.Remove).ToList())
                    foreach (MonoBehaviour b in d.components.OfType<MonoBehaviour>()) b.Call("OnDestroy");
            }
        }

        /// <summary>Takes the object and its children out of the scene, as Unity keeps a prefab.</summary>
        public static void KeepAsPrefab(GameObject prefab) => scene.RemoveAll(o => Tree(prefab).Contains(o));

        public static void ClearScene() => scene.Clear();

        static List<MonoBehaviour> Scripts() =>
            scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));
    }
}
