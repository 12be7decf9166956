// Stand-in for the Unity engine: Object, the base of the engine's objects, and GameObject.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal virtual bool alive => true;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            a is null || !a.alive ? b is null || !b.alive : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the object with its children and the public fields of its components. References
        /// inside the copied object point at the copies; all others stay. The copy wakes at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = original.CopyTree(null, copies);
            copy.name = original.name + "(Clone)";
            // Only public instance fields are copied here, and only Object references and arrays
            // of them are remapped. Unity's Instantiate copies every serialized field, including
            // private ones marked SerializeField, and also remaps references held in lists.
            foreach (var pair in copies)
                if (pair.Key is Component from && !(from is Transform))
                    foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        field.SetValue(pair.Value, Remap(field.GetValue(from), copies));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.WakeAll();
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object original)
                return copies.TryGetValue(original, out Object copy) ? copy : original;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var remapped = (Array)array.Clone();
                for (int i = 0; i < remapped.Length; i++)
                    remapped.SetValue(Remap(remapped.GetValue(i), copies), i);
                return remapped;
            }
            return value;
        }

        /// <summary>Takes effect at the end of the frame, children included.</summary>
        public static void Destroy(GameObject obj) => Engine.destroying.Add(obj);

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        /// <summary>Set on a prefab: kept out of play, with its children, and only copied.</summary>
        public bool prefab;
        internal bool destroyed, kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(typeof(Transform));
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal override bool alive => !destroyed;
        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
        internal bool inPlay => !destroyed && !root.prefab;

        public static GameObject Find(string name) => Engine.Shown().FirstOrDefault(o => o.name == name);

        /// <summary>
        /// Here any tag string with no matching object gives null. Unity throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Shown().FirstOrDefault(o => o.tag == tag);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.WakeAll();
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Attach(typeof(T));
            Engine.WakeAll();
            return component;
        }

        internal Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component component in components)
                if (!(component is Transform))
                    copies[component] = copy.Attach(component.GetType());
            foreach (Transform child in transform.children)
                child.gameObject.CopyTree(copy.transform, copies);
            return copy;
        }
    }
}
