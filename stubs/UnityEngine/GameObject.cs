// Stand-in for UnityEngine.GameObject: the component list, active state and component look-ups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PrimitiveType
    {
        Sphere = 0,
        Capsule = 1,
        Cylinder = 2,
        Cube = 3,
        Plane = 4,
        Quad = 5
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformRef;
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transformRef = new Transform { owner = this };
            components.Add(transformRef);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(GameObject source)
        {
            name = source.name;
            layer = source.layer;
            active = source.active;
        }

        public Transform transform => transformRef;
        public int layer { get; set; }
        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transformRef; t != null; t = t.parentRef)
                {
                    GameObject go = t.owner;
                    if (go == null || go.destroyed || !go.active) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Lifecycle.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                // A RectTransform (asked for directly or by [RequireComponent]) takes the Transform's place.
                if (!componentType.IsInstanceOfType(transformRef)) ReplaceTransform(componentType);
                return transformRef;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            }
            // [DisallowMultipleComponent] is not checked, so a second copy of such a component is
            // added; Unity refuses it and logs an error.
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            Lifecycle.Added(c);
            return c;
        }

        private void ReplaceTransform(Type type)
        {
            Transform old = transformRef;
            Transform t = (Transform)Activator.CreateInstance(type, true);
            t.owner = this;
            t.TakeOver(old);
            components[0] = t;
            transformRef = t;
            old.MarkDestroyed();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t) return t;
            }
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components) if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            GetComponentsInChildren(includeInactive, found);
            return found.Count > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            GetComponentsInChildren(includeInactive, found);
            return found.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            if (includeInactive || activeInHierarchy) Collect(this, includeInactive, results);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> found = new List<Component>();
            foreach (Component c in GetComponentsInChildren<Component>(includeInactive))
            {
                if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> results)
        {
            foreach (Component c in go.components) if (c is T t) results.Add(t);
            foreach (Transform child in go.transformRef.children)
            {
                if (includeInactive || child.owner.active) Collect(child.owner, includeInactive, results);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transformRef; t != null; t = t.parentRef)
            {
                if (!t.owner.activeInHierarchy) continue;
                foreach (Component c in t.owner.components) if (c is T x) return x;
            }
            return default;
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().sharedMesh = Mesh.Primitive(type);
            go.AddComponent<MeshRenderer>();
            // Plane and Quad fall through to a BoxCollider in this stub, while Unity gives both of
            // them a MeshCollider.
            if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
            else if (type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder) go.AddComponent<CapsuleCollider>();
            else go.AddComponent<BoxCollider>();
            return go;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Component c in components.ToArray())
            {
                if (!(c is Transform)) c.DestroyNow();
            }
            foreach (Transform child in new List<Transform>(transformRef.children)) child.owner.DestroyNow();
            transformRef.parentRef?.children.Remove(transformRef);
            transformRef.parentRef = null;
            transformRef.MarkDestroyed();
            MarkDestroyed();
        }
    }
}
