// Stand-in for the game's ZDO (networked key/value record with an owner) and ZDOID.
using System;
using System.Collections.Generic;

public struct ZDOID : IEquatable<ZDOID>
{
    public long UserID;
    public int ID;

    public ZDOID(long userID, int id)
    {
        UserID = userID;
        ID = id;
    }

    public bool Equals(ZDOID other) => UserID == other.UserID && ID == other.ID;
    public override bool Equals(object obj) => obj is ZDOID other && Equals(other);
    public override int GetHashCode() => UserID.GetHashCode() ^ ID;
    public override string ToString() => UserID + ":" + ID;
}

public class ZDO
{
    static int s_nextID;
    public static readonly Dictionary<ZDOID, ZDO> s_zdos = new Dictionary<ZDOID, ZDO>();
    readonly Dictionary<int, object> m_values = new Dictionary<int, object>();
    public ZDOID m_uid;
    public long m_owner;
    public uint DataRevision;
    public bool m_valid = true;

    public ZDO(long creator)
    {
        m_uid = new ZDOID(creator, ++s_nextID);
        m_owner = creator;
        s_zdos[m_uid] = this;
    }

    public bool IsValid() => m_valid;
    public long GetOwner() => m_owner;
    public void SetOwner(long uid) => m_owner = uid;
    public bool IsOwner() => ZNet.instance != null && m_owner == ZNet.GetUID();

    public void Destroy()
    {
        m_valid = false;
        m_values.Clear();
        s_zdos.Remove(m_uid);
    }

    /// <summary>
    /// All value types share one table in this stub, so setting a name with another type replaces
    /// the old value and the typed getter then returns its default; the game keeps a table per
    /// type.
    /// </summary>
    void Put(string name, object value)
    {
        int hash = name.GetStableHashCode();
        if (m_values.TryGetValue(hash, out object old) && Equals(old, value)) return;
        m_values[hash] = value;
        DataRevision++;
    }

    T Read<T>(string name, T defaultValue) => m_values.TryGetValue(name.GetStableHashCode(), out object value) && value is T typed ? typed : defaultValue;

    public void Set(string name, int value) => Put(name, value);
    public void Set(string name, long value) => Put(name, value);
    public void Set(string name, float value) => Put(name, value);
    public void Set(string name, bool value) => Put(name, value);
    public void Set(string name, string value) => Put(name, value);
    public int GetInt(string name, int defaultValue = 0) => Read(name, defaultValue);
    public long GetLong(string name, long defaultValue = 0L) => Read(name, defaultValue);
    public float GetFloat(string name, float defaultValue = 0f) => Read(name, defaultValue);
    public bool GetBool(string name, bool defaultValue = false) => Read(name, defaultValue);
    public string GetString(string name, string defaultValue = "") => Read(name, defaultValue);
}
