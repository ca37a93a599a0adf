// Stand-in for the Unity engine: the frame loop, time, input, screen, camera, scene loading, quitting and gizmos,
// with the calls the host (the start in example/) drives it by.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invoke { public MonoBehaviour target; public string method; public float at, repeat; }

        // The scene's objects; a prefab is kept out of this list.
        public static List<GameObject> objects = new List<GameObject>();
        // Scaled time since the start.
        public static float time;
        public static bool quit;
        internal static int? load;
        internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static List<Invoke> invokes = new List<Invoke>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        public static void Reset()
        {
            Clear();
            time = 0;
            quit = false;
            Time.timeScale = 1;
            Input.held.Clear();
            Input.down.Clear();
            Input.axes.Clear();
        }

        public static void Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (var c in prefab.transform.children) Prefab(c.gameObject);
        }

        /// <summary>
        /// Sends only Start, Update, invoked methods and contact messages. Unity also calls Awake,
        /// OnEnable, FixedUpdate and LateUpdate, which no script receives here.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            var scripts = Live<MonoBehaviour>();
            foreach (var s in scripts)
                if (!s.started && Runs(s))
                {
                    s.started = true;
                    Send(s, "Start");
                }
            foreach (var s in scripts)
                if (s.started && Runs(s)) Send(s, "Update");
            foreach (var i in invokes.Where(i => i.at <= time).ToList())
            {
                if (i.target.dead) invokes.Remove(i);
                else
                {
                    i.at += i.repeat;
                    Send(i.target, i.method);
                }
            }
            foreach (var a in Live<NavMeshAgent>())
                if (a.enabled && a.destination is Vector3 d)
                {
                    Vector3 p = a.transform.position, v = d - p;
                    float step = a.speed * Time.deltaTime;
                    a.transform.position = v.magnitude <= step ? d : p + v.normalized * step;
                }
            Contacts();
            foreach (var d in destroys.Where(d => d.at <= time).ToList())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
            Input.down.Clear();
            if (load is int scene)
            {
                Clear();
                SceneManager.scenes[scene]();
            }
        }

        // The editor's gizmo pass.
        public static void DrawGizmos()
        {
            foreach (var s in Live<MonoBehaviour>())
            {
                Gizmos.color = Color.white;
                Send(s, "OnDrawGizmos");
            }
        }

        static bool Runs(MonoBehaviour s) => !s.dead && s.enabled && s.gameObject.activeInHierarchy;

        static void Send(MonoBehaviour s, string message, params object[] args)
        {
            try
            {
                s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(s, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name} in {s.GetType().Name}.{message}: {e.InnerException.Message}");
            }
        }

        /// <summary>
        /// Contacts are box overlaps tested pair by pair, with no push-apart and no Stay or Exit
        /// messages, unlike Unity's physics.
        /// </summary>
        static void Contacts()
        {
            var colliders = Live<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !Collider.Overlap(a.min, a.max, b.min, b.max)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Touch(a, b);
                    Touch(b, a);
                }
            touching = now;
        }

        static void Touch(Collider self, Collider other)
        {
            bool trigger = self.isTrigger || other.isTrigger;
            foreach (var s in self.gameObject.GetComponents<MonoBehaviour>())
                if (trigger) Send(s, "OnTriggerEnter", other);
                else Send(s, "OnCollisionEnter", new Collision { transform = other.transform, gameObject = other.gameObject });
        }

        static void Kill(Object obj)
        {
            obj.dead = true;
            if (obj is not GameObject g) return;
            foreach (var c in g.transform.children.ToList()) Kill(c.gameObject);
            g.components.ForEach(c => c.dead = true);
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
        }

        static void Clear()
        {
            foreach (var o in objects.ToList()) Kill(o);
            load = null;
            destroys.Clear();
            invokes.Clear();
            touching.Clear();
        }

        // Instantiate: copies the object with its children and components; references into the original's
        // hierarchy point into the copy's.
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original, map);
            copy.name += "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out var mapped)) f.SetValue(c, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var g = new GameObject(original.name) { tag = original.tag };
            g.SetActive(original.activeSelf);
            map[original] = g;
            map[original.transform] = g.transform;
            foreach (var c in original.components.Skip(1))
            {
                var k = (Component)c.Clone();
                k.gameObject = g;
                if (k is MonoBehaviour m) m.started = false;
                g.components.Add(k);
                map[c] = k;
            }
            foreach (var child in original.transform.children)
            {
                var t = Clone(child.gameObject, map).transform;
                t.parent = g.transform;
                t.localPosition = child.localPosition;
                t.localRotation = child.localRotation;
            }
            return g;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { LeftShift, LeftControl }

    public static class Input
    {
        // Set by the host: buttons, keys and mouse buttons ("mouse0", "mouse1") by name.
        public static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        /// <summary>
        /// Returns the set value unsmoothed, while Unity's GetAxis eases keyboard axes toward their
        /// target.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetMouseButtonDown(int button) => down.Contains("mouse" + button);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 600, while Unity reports the real window size.
        /// </summary>
        public static int width = 800, height = 600;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        /// <summary>
        /// Setting it has no effect here; in Unity it locks or frees the system cursor.
        /// </summary>
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float t = MathF.Tan(fieldOfView * MathF.PI / 360);
            var d = new Vector3((2 * pos.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * pos.y / Screen.height - 1) * t, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        /// <summary>
        /// Prints a line of text instead of drawing in the Scene view.
        /// </summary>
        public static void DrawRay(Ray r) => Console.WriteLine($"gizmo: ray from {r.origin} along {r.direction}, {color}");
        public static void DrawWireCube(Vector3 center, Vector3 size) => Console.WriteLine($"gizmo: wire cube at {center}, size {size}, {color}");
    }
}
