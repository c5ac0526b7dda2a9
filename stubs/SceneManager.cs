// Stand-in for Unity's scene loading and player loop (the host's side): loads a scene built in code,
// wakes its objects, steps frames and runs the due coroutines. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        internal static double time;
        static bool loading;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Every object of the loaded scene, in the order made.
        public static IReadOnlyList<GameObject> Objects => objects;

        // Destroys the last scene, runs build with its objects dormant, then wakes what is active.
        public static void LoadScene(Action build)
        {
            // Unloaded behaviours get no OnDisable or OnDestroy here, while Unity sends both.
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            // Unity keeps Time.timeScale across scene loads, while this stub resets it to 1.
            Time.timeScale = 1;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList()) Activate(root);
        }

        // One frame: Start for the new behaviours, FixedUpdate, Update, then the due coroutines.
        public static void RunFrame()
        {
            frame++;
            time += Time.deltaTime;
            foreach (MonoBehaviour b in behaviours.ToList())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // FixedUpdate runs exactly once a frame here, while Unity runs it once per elapsed
            // fixed step, possibly not at all, and also sends LateUpdate.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in behaviours.ToList())
                    if (b.isActiveAndEnabled) Send(b, message);
            foreach (Coroutine c in coroutines.ToList())
                if (c.Due) c.Step();
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Activate(GameObject o)
        {
            if (loading || !o.activeInHierarchy) return;
            foreach (Component c in o.components.ToList())
                if (c is MonoBehaviour m && o.activeInHierarchy) Wake(m);
            foreach (Transform child in o.transform.children.ToList())
                if (o.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Wake(MonoBehaviour m)
        {
            if (loading) return;
            if (!m.awoken)
            {
                m.awoken = true;
                Send(m, "Awake");
            }
            if (m.isActiveAndEnabled) Send(m, "OnEnable");
        }

        internal static void Deactivate(GameObject o)
        {
            foreach (Coroutine c in coroutines.Where(c => IsUnder(c.owner.transform, o.transform))) c.done = true;
        }

        // True for the object itself and for everything below it.
        static bool IsUnder(Transform t, Transform ancestor) => t == ancestor || (t.parent != null && IsUnder(t.parent, ancestor));

        internal static void Send(MonoBehaviour m, string message)
        {
            Type type = m.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                messages[(type, message)] = method;
            }
            // A Start that returns IEnumerator is only called here, so its body never runs, while
            // Unity runs it as a coroutine.
            try { method?.Invoke(m, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        // Fills the public fields still null that Unity serializes: events, [Serializable] classes,
        // arrays and strings.
        internal static void Fill(object target)
        {
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                if (f.GetValue(target) != null) continue;
                if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t == typeof(string)) f.SetValue(target, "");
                else if ((typeof(UnityEventBase).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false))
                    && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    object value = Activator.CreateInstance(t);
                    Fill(value);
                    f.SetValue(target, value);
                }
            }
        }
    }
}
