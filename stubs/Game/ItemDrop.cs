// Stand-in for the game's ItemDrop (world item, its ZDO save/load and despawn) and ItemData/SharedData.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Mirrors m_itemData into the ZDO of its ZNetView. Awake clones the item data and loads it from
/// the ZDO, and Start writes it back. Once a second the owner checks the drop's age against
/// DespawnTime.
/// </summary>
public class ItemDrop : MonoBehaviour
{
    public ItemData m_itemData = new ItemData();
    public bool m_autoPickup = true;
    public ZNetView m_nview;
    public Rigidbody m_body;
    public Action<ItemDrop> m_onDrop;
    public float m_spawnTime;
    public float m_nextSlowUpdate;
    public uint m_loadedRevision = uint.MaxValue;
    public const float DespawnTime = 3600f;

    public virtual void Awake()
    {
        m_itemData = m_itemData.Clone();
        m_nview = GetComponent<ZNetView>();
        m_body = GetComponent<Rigidbody>();
        GameObject prefab = ObjectDB.instance ? ObjectDB.instance.GetItemPrefab(Utils.GetPrefabName(gameObject)) : null;
        if (prefab) m_itemData.m_dropPrefab = prefab;
        m_spawnTime = Time.time;
        if (!m_nview || !m_nview.IsValid()) return;
        if (m_nview.IsOwner() && m_nview.GetZDO().GetFloat("spawntime", -1f) < 0f) m_nview.GetZDO().Set("spawntime", Time.time);
        Load();
    }

    public virtual void Start()
    {
        Save();
        m_nextSlowUpdate = Time.time + 1f;
    }

    public virtual void Update()
    {
        if (Time.time < m_nextSlowUpdate) return;
        m_nextSlowUpdate = Time.time + 1f;
        SlowUpdate();
    }

    public void SlowUpdate()
    {
        if (!m_nview || !m_nview.IsValid() || !m_nview.IsOwner()) return;
        TimedDestruction();
    }

    public float GetTimeSinceSpawned() => Time.time - m_nview.GetZDO().GetFloat("spawntime", Time.time);

    /// <summary>
    /// Removes the drop on age alone; the game's version also keeps it while a player is nearby or
    /// while it lies inside a base.
    /// </summary>
    public void TimedDestruction()
    {
        if (GetTimeSinceSpawned() < DespawnTime) return;
        ZNetScene.instance.Destroy(gameObject);
    }

    public bool CanPickup(bool autoPickupDelay = true)
    {
        if (!m_nview || !m_nview.IsValid()) return true;
        if (autoPickupDelay && Time.time - m_spawnTime < 0.5f) return false;
        return m_itemData.m_stack > 0;
    }

    public void Save()
    {
        if (!m_nview || !m_nview.IsValid() || !m_nview.IsOwner()) return;
        SaveToZDO(m_itemData, m_nview.GetZDO());
        m_loadedRevision = m_nview.GetZDO().DataRevision;
    }

    public void Load()
    {
        if (!m_nview || !m_nview.IsValid()) return;
        ZDO zdo = m_nview.GetZDO();
        if (zdo.DataRevision == m_loadedRevision) return;
        m_loadedRevision = zdo.DataRevision;
        LoadFromZDO(m_itemData, zdo);
    }

    public static void SaveToZDO(ItemData item, ZDO zdo)
    {
        zdo.Set("stack", item.m_stack);
        zdo.Set("quality", item.m_quality);
        zdo.Set("variant", item.m_variant);
        zdo.Set("durability", item.m_durability);
        zdo.Set("worldLevel", item.m_worldLevel);
        zdo.Set("crafterID", item.m_crafterID);
        zdo.Set("crafterName", item.m_crafterName);
        zdo.Set("dataCount", item.m_customData.Count);
        int i = 0;
        foreach (KeyValuePair<string, string> pair in item.m_customData)
        {
            zdo.Set("data_" + i, pair.Key);
            zdo.Set("data__" + i++, pair.Value);
        }
    }

    public static void LoadFromZDO(ItemData item, ZDO zdo)
    {
        item.m_stack = zdo.GetInt("stack", item.m_stack);
        item.m_quality = zdo.GetInt("quality", item.m_quality);
        item.m_variant = zdo.GetInt("variant", item.m_variant);
        item.m_durability = zdo.GetFloat("durability", item.m_durability);
        item.m_worldLevel = zdo.GetInt("worldLevel", item.m_worldLevel);
        item.m_crafterID = zdo.GetLong("crafterID", item.m_crafterID);
        item.m_crafterName = zdo.GetString("crafterName", item.m_crafterName);
        int count = zdo.GetInt("dataCount", -1);
        if (count < 0) return;
        item.m_customData.Clear();
        for (int i = 0; i < count; i++) item.m_customData[zdo.GetString("data_" + i, "")] = zdo.GetString("data__" + i, "");
    }

    [Serializable]
    public class ItemData
    {
        public enum ItemType
        {
            Material = 1, OneHandedWeapon = 3, Bow = 4, Shield = 5, Helmet = 6, Chest = 7, Legs = 11, Trophy = 13, TwoHandedWeapon = 14, Torch = 15, Misc = 16,
            Shoulder = 17, Utility = 18, Tool = 19, Attach_Atgeir = 20, TwoHandedWeaponLeft = 22
        }

        [Serializable]
        public class SharedData
        {
            public string m_name = "";
            public ItemType m_itemType = ItemType.Misc;
            public Sprite[] m_icons = new Sprite[0];
            public string m_description = "";
            public int m_maxStackSize = 1;
            public int m_maxQuality = 1;
            public float m_weight = 1f;
            public float m_armor;
            public bool m_questItem;
            public bool m_useDurability;
            public StatusEffect m_equipStatusEffect;
        }

        public int m_stack = 1;
        public float m_durability = 100f;
        public int m_quality = 1;
        public int m_variant;
        public int m_worldLevel;
        public bool m_equipped;
        public Vector2i m_gridPos;
        public long m_crafterID;
        public string m_crafterName = "";
        public Dictionary<string, string> m_customData = new Dictionary<string, string>();
        public SharedData m_shared = new SharedData();
        public GameObject m_dropPrefab;

        public ItemData Clone()
        {
            ItemData copy = (ItemData)MemberwiseClone();
            copy.m_customData = new Dictionary<string, string>(m_customData);
            return copy;
        }

        /// <summary>
        /// Helmet, Chest, Legs and Utility items count as not equipable here, unlike in the game,
        /// where they can be worn.
        /// </summary>
        public bool IsEquipable()
        {
            ItemType t = m_shared.m_itemType;
            return IsWeapon() || t == ItemType.Shield || t == ItemType.Tool || t == ItemType.Shoulder;
        }

        public bool IsWeapon()
        {
            ItemType t = m_shared.m_itemType;
            return t == ItemType.OneHandedWeapon || t == ItemType.TwoHandedWeapon || t == ItemType.TwoHandedWeaponLeft || t == ItemType.Bow || t == ItemType.Torch;
        }

        public float GetWeight() => m_shared.m_weight * m_stack;

        public Sprite GetIcon() => m_shared.m_icons.Length == 0 ? null : m_shared.m_icons[Mathf.Clamp(m_variant, 0, m_shared.m_icons.Length - 1)];

        public string GetTooltip(int stackOverride = -1) => GetTooltip(this, m_quality, false, m_worldLevel, stackOverride);

        public static string GetTooltip(ItemData item, int qualityLevel, bool crafting, float worldLevel, int stackOverride = -1)
        {
            StringBuilder text = new StringBuilder(item.m_shared.m_description);
            text.Append("\n");
            if (item.m_shared.m_maxStackSize > 1) text.Append("\n$item_total: <color=orange>" + (stackOverride >= 0 ? stackOverride : item.m_stack) + "/" + item.m_shared.m_maxStackSize + "</color>");
            if (item.m_shared.m_maxQuality > 1 && !crafting) text.Append("\n$item_quality: <color=orange>" + qualityLevel + "</color>");
            text.Append("\n$item_weight: <color=orange>" + item.GetWeight().ToString("0.0") + "</color>");
            if (item.m_crafterID != 0L) text.Append("\n$item_crafter: <color=orange>" + item.m_crafterName + "</color>");
            return Localization.instance != null ? Localization.instance.Localize(text.ToString()) : text.ToString();
        }
    }
}

public class StatusEffect : ScriptableObject
{
}

public static class Utils
{
    public static string GetPrefabName(GameObject gameObject)
    {
        string name = gameObject.name;
        int clone = name.IndexOf("(Clone)", StringComparison.Ordinal);
        return clone >= 0 ? name.Substring(0, clone) : name;
    }
}
