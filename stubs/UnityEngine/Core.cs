// Stand-in for the Unity engine: objects, game objects, components and transforms as the scripts in src/ use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        string _name;
        internal bool dead;
        public virtual string name { get => _name; set => _name = value; }
        // True once destroyed.
        public static bool operator ==(Object a, Object b) => a is null || a.dead ? b is null || b.dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Engine.time + t));
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Copy(original, position, rotation);
        internal Object Clone() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; unlike in Unity, no OnEnable or OnDisable is sent to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        /// <summary>
        /// Unity calls Awake on the new component at once; this stub's engine never calls it.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public static void print(object message) => Console.WriteLine(message);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invoke { target = this, method = methodName, at = Engine.time + time, repeat = repeatRate });
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        // Keeps the world position and rotation.
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }
        public Quaternion rotation
        {
            get => _parent is null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }
        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set { if (value != Vector3.zero) rotation = Quaternion.LookRotation(value); }
        }
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * Vector3.up;
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.World ? translation : rotation * translation;
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) =>
            rotation = relativeTo == Space.World ? Quaternion.Euler(eulers) * rotation : rotation * Quaternion.Euler(eulers);
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => forward = worldPosition - position;
    }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }

    public class ScriptableObject : Object { }
    public class Texture2D : Object { }
    public class Mesh : Object { }
    public class Material : Object { }
    public class MeshFilter : Component { public Mesh sharedMesh; }
    public class Renderer : Component { public Material material; }
    public class CanvasGroup : Component { public float alpha = 1; }
    public class Light : Behaviour { public float intensity = 1; }
    public class Animator : Behaviour
    {
        public Dictionary<string, bool> flags = new Dictionary<string, bool>();
        /// <summary>
        /// Any name is stored here, while Unity sets only parameters that exist in the animator
        /// controller.
        /// </summary>
        public void SetBool(string name, bool value) => flags[name] = value;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        internal Vector3? destination;
        /// <summary>
        /// Always returns true and only stores the point. Unity plans a path over the baked
        /// NavMesh, whereas Engine.Frame here moves the agent straight toward the point, through
        /// anything in the way.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Filled by the host: the builder of each scene by its index.
        public static Action[] scenes;
        public static void LoadScene(int sceneBuildIndex) => Engine.load = sceneBuildIndex;
    }
}

// Nothing of it is used; a namespace needs a type to be seen from another assembly.
namespace UnityEngine.SocialPlatforms { class Placeholder { } }

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component { public string text; }
}
