// Stand-in for the Unity engine: objects, components and transforms, written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        // As in the engine, a destroyed object's name can no longer be read.
        public virtual string name { get => destroyed ? throw new InvalidOperationException("The object was destroyed") : objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.localPosition, original.transform.localRotation);

        // A copy of the object and its children: each component a new instance with its public fields copied.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            if (Engine.Live(copy)) Engine.Enable(copy, true);
            return copy;
        }

        static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name, original.transform.GetType()) { activeSelf = original.activeSelf };
            CopyFields(original.transform, copy.transform);
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                CopyFields(c, n);
                copy.Attach(n);
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject).transform.parent = copy.transform;
            return copy;
        }

        /// <summary>
        /// Only public instance fields are copied, each by plain assignment, so a copied component
        /// still points at whatever objects the original pointed at; Unity also copies private
        /// [SerializeField] fields and points references within the copied hierarchy at their
        /// clones.
        /// </summary>
        static void CopyFields(object from, object to)
        {
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                f.SetValue(to, f.GetValue(from));
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // A new object stands in the scene, at its root.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (Type t in components.Where(t => t != typeof(RectTransform)))
                Attach((Component)Activator.CreateInstance(t));
            Engine.roots.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool wasLive = Engine.Live(this);
            if (!value && wasLive) Engine.Enable(this, false);
            activeSelf = value;
            if (value && Engine.Live(this)) Engine.Enable(this, true);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (c is MonoBehaviour b && Engine.Live(this)) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() where T : class =>
            Engine.Walk(this, false).SelectMany(g => g.components.OfType<T>()).ToArray();

        // Finds an active object by name, or by a path of names such as "parent/child".
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            return Engine.Active().FirstOrDefault(g => Matches(g.transform, parts, parts.Length - 1));
        }

        static bool Matches(Transform t, string[] parts, int i) =>
            t.gameObject.name == parts[i] && (i == 0 || t.parent != null && Matches(t.parent, parts, i - 1));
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
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Setting a parent keeps the local position; an object with no parent is a root of the scene.
        public Transform parent
        {
            get => parentTransform;
            // Unlike Unity, where assigning parent keeps the world position and rotation and
            // adjusts the local ones, this keeps localPosition and localRotation as they were.
            set
            {
                if (parentTransform == null) Engine.roots.Remove(gameObject); else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value == null) Engine.roots.Add(gameObject); else value.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Scale is left out here, while Unity applies the parents' scale when turning a local
            // position into a world one.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    }

    public class RectTransform : Transform
    {
        // Its size, set by whoever makes it.
        public Rect rect;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Send(this, methodName));
    }
}
