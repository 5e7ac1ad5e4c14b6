// Stand-in for the game's Inventory: a width x height grid of items with stacking, weight and ZPackage save/load.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds items as a flat list, with each item's grid slot kept in its m_gridPos, so slot lookups
/// scan the whole list. Successful adds and removes end in Changed, which recomputes m_totalWeight
/// and fires m_onChanged.
/// </summary>
public class Inventory
{
    public const int Version = 106;
    public string m_name;
    public int m_width;
    public int m_height;
    public float m_totalWeight;
    public List<ItemDrop.ItemData> m_inventory = new List<ItemDrop.ItemData>();
    public Action m_onChanged;

    /// <summary>
    /// bkg is ignored here; the game's Inventory keeps it as the background sprite that GetBkg
    /// returns.
    /// </summary>
    public Inventory(string name, Sprite bkg, int w, int h)
    {
        m_name = name;
        m_width = w;
        m_height = h;
    }

    public int GetWidth() => m_width;
    public int GetHeight() => m_height;
    public List<ItemDrop.ItemData> GetAllItems() => m_inventory;
    public int NrOfItems() => m_inventory.Count;
    public bool ContainsItem(ItemDrop.ItemData item) => m_inventory.Contains(item);
    public bool HaveItem(string name) => m_inventory.Exists(item => item.m_shared.m_name == name);
    public int GetEmptySlots() => m_width * m_height - m_inventory.Count;
    public float GetTotalWeight() => m_totalWeight;

    public void SetHeight(int height)
    {
        m_height = height;
        Changed(false, false);
    }

    public ItemDrop.ItemData GetItemAt(int x, int y)
    {
        foreach (ItemDrop.ItemData item in m_inventory) if (item.m_gridPos.x == x && item.m_gridPos.y == y) return item;
        return null;
    }

    public static bool TopFirst(ItemDrop.ItemData item) => item.IsEquipable();

    public Vector2i FindEmptySlot(bool topFirst)
    {
        for (int row = 0; row < m_height; row++)
        {
            int y = topFirst ? row : m_height - 1 - row;
            for (int x = 0; x < m_width; x++) if (GetItemAt(x, y) == null) return new Vector2i(x, y);
        }
        return new Vector2i(-1, -1);
    }

    public ItemDrop.ItemData FindFreeStackItem(string name, int quality, float worldLevel)
    {
        foreach (ItemDrop.ItemData item in m_inventory)
            if (item.m_shared.m_name == name && item.m_quality == quality && item.m_worldLevel == (int)worldLevel && item.m_stack < item.m_shared.m_maxStackSize) return item;
        return null;
    }

    public int FindFreeStackSpace(string name, float worldLevel)
    {
        int space = 0;
        foreach (ItemDrop.ItemData item in m_inventory)
            if (item.m_shared.m_name == name && item.m_worldLevel == (int)worldLevel) space += Mathf.Max(0, item.m_shared.m_maxStackSize - item.m_stack);
        return space;
    }

    public bool CanAddItem(ItemDrop.ItemData item, int stack = -1)
    {
        if (stack <= 0) stack = item.m_stack;
        return FindFreeStackSpace(item.m_shared.m_name, item.m_worldLevel) + GetEmptySlots() * item.m_shared.m_maxStackSize >= stack;
    }

    public bool AddItem(ItemDrop.ItemData item)
    {
        bool added = true;
        if (item.m_shared.m_maxStackSize > 1)
            for (ItemDrop.ItemData stack = FindFreeStackItem(item.m_shared.m_name, item.m_quality, item.m_worldLevel); item.m_stack > 0 && stack != null && stack != item; stack = FindFreeStackItem(item.m_shared.m_name, item.m_quality, item.m_worldLevel))
            {
                int moved = Mathf.Min(item.m_stack, stack.m_shared.m_maxStackSize - stack.m_stack);
                stack.m_stack += moved;
                item.m_stack -= moved;
            }
        if (item.m_stack > 0)
        {
            Vector2i pos = FindEmptySlot(TopFirst(item));
            if (pos.x >= 0)
            {
                item.m_gridPos = pos;
                m_inventory.Add(item);
            }
            else added = false;
        }
        Changed(false, false);
        return added;
    }

    public bool AddItem(ItemDrop.ItemData item, Vector2i pos) => AddItem(item, item.m_stack, pos.x, pos.y);

    public bool AddItem(ItemDrop.ItemData item, int amount, int x, int y, bool skipValidPositionCheck = false)
    {
        amount = Mathf.Min(amount, item.m_stack);
        if (!skipValidPositionCheck && (x < 0 || y < 0 || x >= m_width || y >= m_height)) return false;
        ItemDrop.ItemData at = GetItemAt(x, y);
        bool added;
        if (at != null)
        {
            if (at.m_shared.m_name != item.m_shared.m_name || at.m_quality != item.m_quality || at.m_worldLevel != item.m_worldLevel) return false;
            int moved = Mathf.Min(at.m_shared.m_maxStackSize - at.m_stack, amount);
            at.m_stack += moved;
            added = moved == amount;
        }
        else
        {
            ItemDrop.ItemData copy = item.Clone();
            copy.m_stack = amount;
            copy.m_gridPos = new Vector2i(x, y);
            m_inventory.Add(copy);
            added = true;
        }
        Changed(false, false);
        return added;
    }

    public ItemDrop.ItemData AddItem(string name, int stack, int quality, int variant, long crafterID, string crafterName)
    {
        GameObject prefab = ObjectDB.instance.GetItemPrefab(name);
        if (!prefab) return null;
        ItemDrop.ItemData item = prefab.GetComponent<ItemDrop>().m_itemData.Clone();
        item.m_dropPrefab = prefab;
        item.m_stack = Mathf.Min(stack, item.m_shared.m_maxStackSize);
        item.m_quality = quality;
        item.m_variant = variant;
        item.m_crafterID = crafterID;
        item.m_crafterName = crafterName;
        return AddItem(item) ? item : null;
    }

    public bool RemoveItem(ItemDrop.ItemData item)
    {
        if (!m_inventory.Remove(item)) return false;
        Changed(false, false);
        return true;
    }

    public bool RemoveItem(ItemDrop.ItemData item, int amount)
    {
        if (!m_inventory.Contains(item)) return false;
        item.m_stack -= Mathf.Min(item.m_stack, amount);
        if (item.m_stack == 0) m_inventory.Remove(item);
        Changed(false, false);
        return true;
    }

    public void RemoveItem(string name, int amount, int itemQuality = -1, bool worldLevelBased = true)
    {
        foreach (ItemDrop.ItemData item in new List<ItemDrop.ItemData>(m_inventory))
        {
            if (amount <= 0) break;
            if (item.m_shared.m_name != name || itemQuality >= 0 && item.m_quality != itemQuality) continue;
            int taken = Mathf.Min(item.m_stack, amount);
            item.m_stack -= taken;
            amount -= taken;
            if (item.m_stack == 0) m_inventory.Remove(item);
        }
        Changed(false, false);
    }

    public int CountItems(string name, int quality = -1, bool matchWorldLevel = true)
    {
        int count = 0;
        foreach (ItemDrop.ItemData item in m_inventory) if (item.m_shared.m_name == name && (quality < 0 || item.m_quality == quality)) count += item.m_stack;
        return count;
    }

    public bool MoveItemToThis(Inventory fromInventory, ItemDrop.ItemData item)
    {
        if (!AddItem(item)) return false;
        fromInventory.RemoveItem(item);
        return true;
    }

    public bool MoveItemToThis(Inventory fromInventory, ItemDrop.ItemData item, int amount, int x, int y)
    {
        if (!AddItem(item, amount, x, y)) return false;
        fromInventory.RemoveItem(item, amount);
        return true;
    }

    public void MoveAll(Inventory fromInventory)
    {
        List<ItemDrop.ItemData> rest = new List<ItemDrop.ItemData>();
        foreach (ItemDrop.ItemData item in new List<ItemDrop.ItemData>(fromInventory.GetAllItems()))
        {
            if (AddItem(item, item.m_stack, item.m_gridPos.x, item.m_gridPos.y)) fromInventory.RemoveItem(item);
            else rest.Add(item);
        }
        foreach (ItemDrop.ItemData item in rest) if (AddItem(item)) fromInventory.RemoveItem(item);
        Changed(false, false);
        fromInventory.Changed(false, false);
    }

    public void MoveInventoryToGrave(Inventory original)
    {
        m_inventory.Clear();
        m_width = original.m_width;
        m_height = original.m_height;
        foreach (ItemDrop.ItemData item in original.m_inventory) if (!item.m_shared.m_questItem && !item.m_equipped) m_inventory.Add(item);
        original.m_inventory.RemoveAll(item => m_inventory.Contains(item));
        original.Changed(false, false);
        Changed(false, false);
    }

    public void UpdateTotalWeight()
    {
        m_totalWeight = 0f;
        foreach (ItemDrop.ItemData item in m_inventory) m_totalWeight += item.GetWeight();
    }

    public void Changed(bool skipWeight, bool skipCallback)
    {
        if (!skipWeight) UpdateTotalWeight();
        if (!skipCallback) m_onChanged?.Invoke();
    }

    public void Save(ZPackage pkg)
    {
        pkg.Write(Version);
        pkg.Write(m_inventory.Count);
        foreach (ItemDrop.ItemData item in m_inventory)
        {
            pkg.Write(item.m_dropPrefab ? item.m_dropPrefab.name : "");
            pkg.Write(item.m_stack);
            pkg.Write(item.m_durability);
            pkg.Write(item.m_gridPos);
            pkg.Write(item.m_equipped);
            pkg.Write(item.m_quality);
            pkg.Write(item.m_variant);
            pkg.Write(item.m_crafterID);
            pkg.Write(item.m_crafterName);
            pkg.Write(item.m_customData.Count);
            foreach (KeyValuePair<string, string> pair in item.m_customData)
            {
                pkg.Write(pair.Key);
                pkg.Write(pair.Value);
            }
            pkg.Write(item.m_worldLevel);
        }
    }

    public void Load(ZPackage pkg, bool silent)
    {
        int version = pkg.ReadInt();
        // Any version other than Version throws here, whereas the game's Load also reads older
        // saved versions.
        if (version != Version) throw new InvalidOperationException("Unknown inventory version " + version);
        int count = pkg.ReadInt();
        m_inventory.Clear();
        for (int i = 0; i < count; i++)
        {
            string name = pkg.ReadString();
            ItemDrop.ItemData item = new ItemDrop.ItemData { m_stack = pkg.ReadInt(), m_durability = pkg.ReadSingle(), m_gridPos = pkg.ReadVector2i(), m_equipped = pkg.ReadBool(), m_quality = pkg.ReadInt(), m_variant = pkg.ReadInt(), m_crafterID = pkg.ReadLong(), m_crafterName = pkg.ReadString() };
            int data = pkg.ReadInt();
            for (int d = 0; d < data; d++) item.m_customData[pkg.ReadString()] = pkg.ReadString();
            item.m_worldLevel = pkg.ReadInt();
            GameObject prefab = ObjectDB.instance ? ObjectDB.instance.GetItemPrefab(name) : null;
            if (!prefab)
            {
                Debug.LogWarning("Failed to find item prefab " + name);
                continue;
            }
            item.m_dropPrefab = prefab;
            item.m_shared = prefab.GetComponent<ItemDrop>().m_itemData.m_shared;
            m_inventory.Add(item);
        }
        Changed(false, silent);
    }
}
