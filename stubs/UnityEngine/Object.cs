// Stands in for the Unity engine: objects, their components and transforms, as the scripts call them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Takes effect at the end of the frame, or after that many game seconds.
        public static void Destroy(GameObject obj, float t = 0f)
        {
            obj.destroyAt = Math.Min(obj.destroyAt, Time.time + t);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.keep = true;
        }

        // Copies the hierarchy and field values into the scene; fields that point inside the original
        // point into the copy. Awake runs on the clone before it returns.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject clone = original.Copy(null, copies);
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    // A readonly field is the component's own state (the Animator's parameters), never shared.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsInitOnly))
                    {
                        // Every non-readonly field is copied, private ones included, unlike Unity,
                        // which copies only serialized fields (public or marked SerializeField).
                        object value = f.GetValue(pair.Key);
                        f.SetValue(pair.Value, value is Object o && copies.TryGetValue(o, out Object copy) ? copy : value);
                    }
                }
            }
            clone.transform.position = position;
            // Awake runs on every copied script even when the clone is inactive, unlike Unity,
            // which waits until the object becomes active.
            foreach (MonoBehaviour b in copies.Values.OfType<MonoBehaviour>().ToList())
                b.Call("Awake");
            return clone;
        }

        public static T FindObjectOfType<T>()
        {
            return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal float destroyAt = float.PositiveInfinity;
        internal bool keep;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform), false);
            Engine.objects.Add(this);
        }

        // A child of an inactive parent is inactive.
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool Alive => destroyAt > Time.time;

        /// <summary>
        /// Only flips the flag. No OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        // Awake is called when the component is added.
        public T AddComponent<T>() where T : Component => (T)Add(typeof(T), true);

        internal Component Add(Type type, bool awake)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            // Awake runs at once even on an inactive object, unlike Unity, which defers it until
            // the object becomes active.
            if (awake)
                (c as MonoBehaviour)?.Call("Awake");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // Itself first, then its active children.
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            return own != null ? own : transform.children.Where(c => c.gameObject.activeInHierarchy)
                .Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
        {
            var clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copies[this] = clone;
            copies[transform] = clone.transform;
            clone.transform.parent = parent;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            foreach (Component c in components.Skip(1))
                copies[c] = clone.Add(c.GetType(), false);
            foreach (Transform child in transform.children)
                child.gameObject.Copy(clone.transform, copies);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale);

        // A child's position follows its parent's position and scale.
        public Vector3 position
        {
            // Rotation is not applied, unlike Unity's Transform, which rotates the local offset as
            // well as scaling it.
            get => parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition);
            set
            {
                Vector3 s = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
                Vector3 local = parent == null ? value : value - parent.position;
                localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
            }
        }

        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);

        static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    /// <summary>
    /// Added beside the object's Transform, unlike Unity, where RectTransform derives from
    /// Transform and takes its place.
    /// </summary>
    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
    }
}
