// Stand-in for the Unity player's frame loop and script lifecycle: the host steps frames and resets the world.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<Object> destroyQueue = new List<Object>();

        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            List<Behaviour> list = Lifecycle.Sorted();
            foreach (Behaviour b in list) Lifecycle.EnsureStarted(b);
            foreach (Behaviour b in list) Lifecycle.Run(b, m => m.FixedUpdate);
            foreach (Rigidbody body in Object.FindObjectsByType<Rigidbody>(FindObjectsSortMode.InstanceID)) body.Integrate(deltaTime);
            foreach (Behaviour b in list) Lifecycle.Run(b, m => m.Update);
            foreach (Behaviour b in list) Lifecycle.Run(b, m => m.LateUpdate);
            Canvas.SendWillRenderCanvases();
            GUI.BeginFrame();
            foreach (Behaviour b in list) Lifecycle.Run(b, m => m.OnGUI);
            DestroyQueued();
        }

        public static void Reset()
        {
            Object.ResetRegistry();
            destroyQueue.Clear();
            Lifecycle.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset();
            Physics.Reset();
            GUI.Reset();
        }

        internal static void QueueDestroy(Object obj) => destroyQueue.Add(obj);

        private static void DestroyQueued()
        {
            for (int pass = 0; pass < 16 && destroyQueue.Count > 0; pass++)
            {
                Object[] due = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in due)
                {
                    if (o) o.DestroyNow();
                }
            }
        }
    }

    internal static class Lifecycle
    {
        internal sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy;
            public int Order;
        }

        private static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();
        private static readonly List<Behaviour> behaviours = new List<Behaviour>();
        private static bool dirty;

        private static Messages For(Type type)
        {
            if (cache.TryGetValue(type, out Messages m)) return m;
            m = new Messages();
            m.Awake = Find(type, "Awake");
            m.OnEnable = Find(type, "OnEnable");
            m.Start = Find(type, "Start");
            m.FixedUpdate = Find(type, "FixedUpdate");
            m.Update = Find(type, "Update");
            m.LateUpdate = Find(type, "LateUpdate");
            m.OnGUI = Find(type, "OnGUI");
            m.OnDisable = Find(type, "OnDisable");
            m.OnDestroy = Find(type, "OnDestroy");
            object[] order = type.GetCustomAttributes(typeof(DefaultExecutionOrder), false);
            m.Order = order.Length > 0 ? ((DefaultExecutionOrder)order[0]).order : 0;
            cache[type] = m;
            return m;
        }

        private static MethodInfo Find(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        private static void Call(Behaviour b, MethodInfo method)
        {
            if (method == null) return;
            try
            {
                method.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, b);
            }
        }

        internal static void Added(Component c)
        {
            if (!(c is Behaviour b)) return;
            Register(b);
            Refresh(b);
        }

        internal static void Refresh(Behaviour b)
        {
            if (b.destroyed || b.owner == null) return;
            bool active = b.owner.activeInHierarchy;
            Messages m = For(b.GetType());
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, m.Awake);
                if (b.destroyed) return;
                active = b.owner.activeInHierarchy;
            }
            bool shouldEnable = active && b.awoken && b.enabled;
            if (shouldEnable && !b.onEnabled)
            {
                b.onEnabled = true;
                Call(b, m.OnEnable);
            }
            else if (!shouldEnable && b.onEnabled)
            {
                b.onEnabled = false;
                Call(b, m.OnDisable);
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b) Refresh(b);
            }
            foreach (Transform child in go.transformRef.children.ToArray())
            {
                if (child.owner != null) RefreshTree(child.owner);
            }
        }

        internal static void Register(Behaviour b)
        {
            behaviours.Add(b);
            dirty = true;
        }

        internal static void Remove(Component c)
        {
            if (!(c is Behaviour b)) return;
            Messages m = For(b.GetType());
            if (b.onEnabled)
            {
                b.onEnabled = false;
                Call(b, m.OnDisable);
            }
            if (b.awoken) Call(b, m.OnDestroy);
            behaviours.Remove(b);
        }

        internal static List<Behaviour> Sorted()
        {
            if (dirty)
            {
                behaviours.Sort((a, b) =>
                {
                    int byOrder = For(a.GetType()).Order.CompareTo(For(b.GetType()).Order);
                    return byOrder != 0 ? byOrder : a.instanceId.CompareTo(b.instanceId);
                });
                dirty = false;
            }
            return new List<Behaviour>(behaviours);
        }

        internal static void EnsureStarted(Behaviour b)
        {
            if (b.started || !b.isActiveAndEnabled) return;
            b.started = true;
            Call(b, For(b.GetType()).Start);
        }

        internal static void Run(Behaviour b, Func<Messages, MethodInfo> message)
        {
            EnsureStarted(b);
            if (b.isActiveAndEnabled) Call(b, message(For(b.GetType())));
        }

        internal static void Clear()
        {
            behaviours.Clear();
            dirty = false;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        static Time()
        {
            Reset();
        }

        internal static void Advance(float dt)
        {
            deltaTime = unscaledDeltaTime = fixedDeltaTime = dt;
            time += dt;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = 1f / 60f;
            fixedDeltaTime = 0.02f;
            // The real clock runs on since the process started; a world reset does not turn it back.
            time = unscaledTime = 0f;
        }
    }
}
