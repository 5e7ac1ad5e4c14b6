// Stand-in for UnityEngine.Object: identity, the destroyed state (== null), the object registry, Destroy and Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FindObjectsSortMode
    {
        None,
        InstanceID
    }

    public class Object
    {
        private static int nextInstanceId;
        internal static readonly SortedDictionary<int, Object> Registry = new SortedDictionary<int, Object>();

        internal int instanceId;
        internal bool destroyed;
        internal bool pendingDestroy;
        private string objectName = "";

        public Object()
        {
            instanceId = ++nextInstanceId;
            Registry[instanceId] = this;
        }

        public virtual string name
        {
            get => objectName;
            set => objectName = value ?? "";
        }

        public int GetInstanceID() => instanceId;

        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => instanceId;

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o is null && other != null) return false;
            return Compare(this, o);
        }

        private static bool Compare(Object a, Object b)
        {
            bool aNull = a is null;
            bool bNull = b is null;
            if (aNull && bNull) return true;
            if (bNull) return a.destroyed;
            if (aNull) return b.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object a, Object b) => Compare(a, b);
        public static bool operator !=(Object a, Object b) => !Compare(a, b);
        public static implicit operator bool(Object exists) => !(exists is null) && !exists.destroyed;

        internal virtual void DestroyNow() => MarkDestroyed();

        internal void MarkDestroyed()
        {
            destroyed = true;
            Registry.Remove(instanceId);
        }

        public static void Destroy(Object obj)
        {
            if (!obj || obj.pendingDestroy) return;
            obj.pendingDestroy = true;
            Engine.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj) obj.DestroyNow();
        }

        /// <summary>
        /// Empty in this stub, so nothing changes, while Unity keeps the target object alive when a
        /// new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// This stub ignores sortMode and always returns objects in ascending instance-ID order,
        /// because Registry is sorted by ID; Unity sorts only when asked for InstanceID.
        /// </summary>
        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in new List<Object>(Registry.Values))
            {
                if (!(o is T t) || o.destroyed) continue;
                GameObject go = o as GameObject ?? (o as Component)?.gameObject;
                if (go != null && !go.activeInHierarchy) continue;
                found.Add(t);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, Tuple.Create(position, rotation));
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = ++nextInstanceId;
            copy.destroyed = false;
            copy.pendingDestroy = false;
            Registry[copy.instanceId] = copy;
            return copy;
        }

        internal static void ResetRegistry()
        {
            foreach (Object o in new List<Object>(Registry.Values))
            {
                if (o is GameObject go && go.transform.parent == null) go.DestroyNow();
            }
            foreach (Object o in new List<Object>(Registry.Values)) o.DestroyNow();
            Registry.Clear();
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only constructs the object here, unlike Unity, which also calls Awake and OnEnable on
        /// the new instance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped in this stub, while Unity keeps them in the attribute's public
        /// min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order) { this.order = order; }

        public int order { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
