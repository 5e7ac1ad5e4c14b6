// Stand-in for the game's networking: ZNet (local server peer), ZNetScene (prefabs, instances), ZNetView (ZDO and RPCs), ZRoutedRpc (local delivery).
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZNet : MonoBehaviour
{
    public static ZNet instance;
    public long m_uid = 1L;

    public virtual void Awake()
    {
        instance = this;
        ZRoutedRpc.instance = new ZRoutedRpc();
    }

    public virtual void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    public static long GetUID() => instance ? instance.m_uid : 0L;
}

public class ZNetScene : MonoBehaviour
{
    public static ZNetScene instance;
    public List<GameObject> m_prefabs = new List<GameObject>();
    public Dictionary<int, GameObject> m_namedPrefabs = new Dictionary<int, GameObject>();
    public Dictionary<ZDO, ZNetView> m_instances = new Dictionary<ZDO, ZNetView>();

    public virtual void Awake() => instance = this;

    public virtual void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    public GameObject GetPrefab(string name) => GetPrefab(name.GetStableHashCode());

    public GameObject GetPrefab(int hash)
    {
        if (m_namedPrefabs.Count != m_prefabs.Count)
        {
            m_namedPrefabs.Clear();
            foreach (GameObject prefab in m_prefabs) m_namedPrefabs[prefab.name.GetStableHashCode()] = prefab;
        }
        return m_namedPrefabs.TryGetValue(hash, out GameObject found) ? found : null;
    }

    public ZNetView FindInstance(ZDOID id)
    {
        return ZDO.s_zdos.TryGetValue(id, out ZDO zdo) && m_instances.TryGetValue(zdo, out ZNetView view) ? view : null;
    }

    public void Destroy(GameObject go)
    {
        ZNetView view = go.GetComponent<ZNetView>();
        ZDO zdo = view ? view.GetZDO() : null;
        if (zdo != null)
        {
            m_instances.Remove(zdo);
            view.m_zdo = null;
            if (zdo.IsOwner()) zdo.Destroy();
        }
        UnityEngine.Object.Destroy(go);
    }

    /// <summary>
    /// This stub does nothing each frame; the game's scene creates and removes object instances as
    /// records near the player change.
    /// </summary>
    public virtual void Update() { }
}

public class ZNetView : MonoBehaviour
{
    public ZDO m_zdo;
    public Dictionary<string, Delegate> m_functions = new Dictionary<string, Delegate>();

    /// <summary>
    /// Each view here gets a fresh record owned by the local peer; the game's view usually takes
    /// the record it was spawned for, or creates one holding its prefab and position.
    /// </summary>
    public virtual void Awake()
    {
        m_zdo = new ZDO(ZNet.GetUID());
        if (ZNetScene.instance) ZNetScene.instance.m_instances[m_zdo] = this;
    }

    public virtual void OnDestroy()
    {
        if (m_zdo != null && ZNetScene.instance) ZNetScene.instance.m_instances.Remove(m_zdo);
    }

    public ZDO GetZDO() => m_zdo;
    public bool IsValid() => m_zdo != null && m_zdo.IsValid();
    public bool IsOwner() => IsValid() && m_zdo.IsOwner();

    public void ClaimOwnership()
    {
        if (IsValid()) m_zdo.SetOwner(ZNet.GetUID());
    }

    public void Register(string name, Action<long> f) => m_functions[name] = f;
    public void Register<T, U>(string name, Action<long, T, U> f) => m_functions[name] = f;

    public void InvokeRPC(string method, params object[] parameters)
    {
        if (IsValid()) ZRoutedRpc.instance.InvokeRoutedRPC(m_zdo.GetOwner(), m_zdo.m_uid, method, parameters);
    }

    public void HandleRoutedRPC(long sender, string method, ZPackage pkg)
    {
        if (!m_functions.TryGetValue(method, out Delegate f)) return;
        Type[] types = f.GetType().GetGenericArguments();
        object[] args = new object[types.Length];
        args[0] = sender;
        for (int i = 1; i < types.Length; i++) args[i] = ZRoutedRpc.Read(types[i], pkg);
        f.DynamicInvoke(args);
    }
}

public class ZRoutedRpc
{
    public static ZRoutedRpc instance;

    /// <summary>
    /// This stub ignores targetPeerID and delivers the call locally to the view found for
    /// targetZDO; the game sends it over the network to the target peer.
    /// </summary>
    public void InvokeRoutedRPC(long targetPeerID, ZDOID targetZDO, string methodName, params object[] parameters)
    {
        ZPackage pkg = new ZPackage();
        foreach (object parameter in parameters) Write(pkg, parameter);
        pkg.SetPos(0);
        ZNetView view = ZNetScene.instance ? ZNetScene.instance.FindInstance(targetZDO) : null;
        if (view) view.HandleRoutedRPC(ZNet.GetUID(), methodName, pkg);
    }

    public static void Write(ZPackage pkg, object value)
    {
        switch (value)
        {
            case int v: pkg.Write(v); break;
            case long v: pkg.Write(v); break;
            case float v: pkg.Write(v); break;
            case bool v: pkg.Write(v); break;
            case string v: pkg.Write(v); break;
            default: throw new ArgumentException("Unsupported RPC parameter " + value?.GetType());
        }
    }

    public static object Read(Type type, ZPackage pkg)
    {
        if (type == typeof(int)) return pkg.ReadInt();
        if (type == typeof(long)) return pkg.ReadLong();
        if (type == typeof(float)) return pkg.ReadSingle();
        if (type == typeof(bool)) return pkg.ReadBool();
        if (type == typeof(string)) return pkg.ReadString();
        throw new ArgumentException("Unsupported RPC parameter " + type);
    }
}

/// <summary>
/// This stub only holds settings; the game's component copies position, rotation and velocity to
/// and from the networked record each frame.
/// </summary>
public class ZSyncTransform : MonoBehaviour
{
    public bool m_syncPosition = true;
    public bool m_syncRotation = true;
    public bool m_syncBodyVelocity;
    public bool m_useGravity = true;
    public bool m_isKinematicBody;
    public Rigidbody m_body;
}

public class Floating : MonoBehaviour
{
    public Collider m_collider;
}
