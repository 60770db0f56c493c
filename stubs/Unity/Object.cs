// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// No == or bool operator is overridden, so a destroyed object still compares unequal to null,
    /// unlike Unity, where a destroyed object equals null.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>Removed at the end of the frame, a GameObject with its children.</summary>
        public static void Destroy(Object obj) { if (obj != null) Engine.destroyQueue.Add(obj); }
        public override string ToString() { return name; }
    }

    public class ScriptableObject : Object { }

    public class GameObject : Object
    {
        private string tagValue = "Untagged";
        internal bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Any string is accepted and compared here, while Unity throws on setting an undefined tag
        /// and logs an error when CompareTag gets one.
        /// </summary>
        public string tag { get { return tagValue; } set { tagValue = value; } }
        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Engine.Awaken(this);
        }

        public bool CompareTag(string value) { return tagValue == value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (activeInHierarchy) Engine.Awaken(this);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        /// <summary>Self first, then children depth first; active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>The first active object with the tag, in creation order.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.objects) if (go.tagValue == tag && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string value) { return gameObject.CompareTag(value); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        /// <summary>
        /// Inactive objects are searched too, whereas Unity's GetComponentInParent without
        /// includeInactive finds components on active objects only.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it runs nothing, unlike Unity's enabled property, which calls
        /// OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Timer { target = this, method = methodName, due = Time.time + time, repeat = -1 }); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(t => t.target == this && t.method == methodName); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Timer { target = this, method = methodName, due = Time.time + time, repeat = repeatRate }); }

        /// <summary>Runs to its first yield now, then on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            if (Engine.Step(co)) Engine.coroutines.Add(co);
            return co;
        }
    }

    public class Coroutine { internal MonoBehaviour owner; internal IEnumerator routine; }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;

        public Transform parent { get { return parentValue; } set { SetParent(value); } }

        /// <summary>Keeps the world position and rotation.</summary>
        public void SetParent(Transform newParent)
        {
            var p = position; var r = rotation;
            parentValue?.children.Remove(this);
            parentValue = newParent;
            newParent?.children.Add(this);
            position = p; rotation = r;
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.position + parentValue.rotation * localPosition; }
            set { localPosition = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = Quaternion.LookRotation(worldPosition - position, worldUp); }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }
}
