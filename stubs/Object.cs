// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform, RectTransform,
// Behaviour and MonoBehaviour with its messages and coroutines. Not Unity: a plain version for the host
// in example/ and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = Clone(source, parent);
            clone.name = source.name + "(Clone)";
            if (clone.activeInHierarchy) SceneManager.Activate(clone);
            if (original is GameObject) return (T)(Object)clone;
            return (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            var clone = new GameObject(source.name) { activeSelf = source.activeSelf };
            clone.transform.SetParent(parent);
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                // MemberwiseClone copies every field, private and unserialized ones too, and
                // shares arrays, lists and referenced objects with the source. References into the
                // copied hierarchy still point at the source. Unity copies only serialized fields,
                // gives the clone its own arrays and lists, and points those inner references at
                // the clones.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                // Each UnityEvent gets its own copy with the persistent listeners only.
                for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(copy) is UnityEventBase e) f.SetValue(copy, e.Copy());
                if (copy is MonoBehaviour m) { m.awoken = false; m.started = false; SceneManager.behaviours.Add(m); }
                clone.components.Add(copy);
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, clone.transform);
            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity's new GameObject has a plain
            // Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            SceneManager.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            // Going inactive only stops the coroutines under the object here, while Unity also
            // sends OnDisable.
            if (!was && activeInHierarchy) SceneManager.Activate(this);
            else if (was && !value) SceneManager.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            SceneManager.Fill(c);
            components.Add(c);
            if (c is MonoBehaviour m)
            {
                SceneManager.behaviours.Add(m);
                if (activeInHierarchy) SceneManager.Wake(m);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null && child.gameObject.activeSelf) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // World position ignores the parents' scale here, and SetParent keeps no world scale.
            // Unity scales local positions by each parent's scale and keeps the world scale on
            // reparenting.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.Inverse() * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void SetSiblingIndex(int index)
        {
            if (parent == null) return;
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool was = isEnabled;
                isEnabled = value;
                // Only enabling sends a message here, while Unity also sends OnDisable when an
                // active behaviour is disabled.
                if (value && !was && gameObject.activeInHierarchy && this is MonoBehaviour m) SceneManager.Send(m, "OnEnable");
            }
        }
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = this, routine = routine };
            SceneManager.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null) coroutine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in SceneManager.coroutines.Where(c => c.owner == this)) c.done = true;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int resumeFrame;
        internal double resumeTime;

        internal bool Due => !done && SceneManager.frame >= resumeFrame && SceneManager.time >= resumeTime - 1e-6;

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogError(e);
                return;
            }
            resumeFrame = SceneManager.frame + 1;
            // Any other yielded value, a Coroutine or IEnumerator included, waits one frame here,
            // while Unity waits for a yielded coroutine to finish.
            resumeTime = SceneManager.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspectorAttribute : Attribute { }
}
