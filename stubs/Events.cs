// Stand-in for UnityEngine.Events: UnityEvent with the scene's persistent listeners and runtime ones.
// Not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy();
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> persistent = new List<UnityAction>();
        readonly List<UnityAction> runtime = new List<UnityAction>();

        // What Unity's inspector would wire in the scene.
        public void AddPersistentListener(UnityAction call) => persistent.Add(call);
        public void AddListener(UnityAction call) => runtime.Add(call);
        public void RemoveAllListeners() => runtime.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in persistent.Concat(runtime).ToList()) call();
        }

        internal override UnityEventBase Copy()
        {
            var copy = new UnityEvent();
            copy.persistent.AddRange(persistent);
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> runtime = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => runtime.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in runtime.ToList()) call(arg0);
        }

        /// <summary>
        /// Copies get no listeners in this stub, while Unity's Instantiate also keeps the
        /// persistent listeners of generic events.
        /// </summary>
        internal override UnityEventBase Copy() => new UnityEvent<T0>();
    }
}
