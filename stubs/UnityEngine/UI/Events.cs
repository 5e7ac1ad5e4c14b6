// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners, which (as in Unity) a clone does not carry over.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        private static readonly ConditionalWeakTable<UnityEvent, StrongBox<UnityAction>> calls = new ConditionalWeakTable<UnityEvent, StrongBox<UnityAction>>();
        private StrongBox<UnityAction> Calls => calls.GetValue(this, _ => new StrongBox<UnityAction>());
        public void AddListener(UnityAction call) { Calls.Value += call; }
        /// <summary>
        /// Only listeners added by AddListener run here, while Unity also calls the persistent
        /// listeners set up in the Inspector.
        /// </summary>
        public void Invoke() { Calls.Value?.Invoke(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        private static readonly ConditionalWeakTable<UnityEvent<T0>, StrongBox<UnityAction<T0>>> calls = new ConditionalWeakTable<UnityEvent<T0>, StrongBox<UnityAction<T0>>>();
        private StrongBox<UnityAction<T0>> Calls => calls.GetValue(this, _ => new StrongBox<UnityAction<T0>>());
        public void AddListener(UnityAction<T0> call) { Calls.Value += call; }
        public void Invoke(T0 arg0) { Calls.Value?.Invoke(arg0); }
    }
}
