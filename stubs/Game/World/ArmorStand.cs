// Stand-in for the game's armor stand (its use switches and its ownership request) and the building piece's destruction (WearNTear).
using System;
using System.Collections.Generic;
using UnityEngine;

public class Switch : MonoBehaviour
{
    public delegate bool Callback(Switch caller, Humanoid user, ItemDrop.ItemData item);
    public delegate string TooltipCallback();
    public Callback m_onUse;
    public TooltipCallback m_onHover;
    public string m_hoverText = "";

    public bool Interact(Humanoid character, bool hold, bool alt) => !hold && m_onUse != null && m_onUse(this, character, null);
    public bool UseItem(Humanoid user, ItemDrop.ItemData item) => m_onUse != null && m_onUse(this, user, item);
    public string GetHoverText() => m_onHover != null ? m_onHover() : Localization.instance.Localize(m_hoverText);
}

public class ArmorStand : MonoBehaviour
{
    [Serializable]
    public class ArmorStandSlot
    {
        public Switch m_switch;
        public ItemDrop.ItemData.ItemType m_slot;
    }

    public List<ArmorStandSlot> m_slots = new List<ArmorStandSlot>();
    public ZNetView m_nview;
    public VisEquipment m_visEquipment;
    public string m_name = "$piece_armorstand";

    public void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        m_visEquipment = GetComponentInChildren<VisEquipment>();
        GetComponent<WearNTear>().m_onDestroyed += OnDestroyed;
        m_nview.Register("RPC_RequestOwn", (long sender) => m_nview.GetZDO().SetOwner(sender));
        foreach (ArmorStandSlot slot in m_slots)
        {
            slot.m_switch.m_onUse = UseItem;
            slot.m_switch.m_onHover = () => Localization.instance.Localize(m_name + "\n[<color=yellow><b>$KEY_Use</b></color>] $piece_use");
        }
    }

    public int SlotIndex(Switch caller) => m_slots.FindIndex(s => s.m_switch == caller);

    public string GetItemName(int index) => m_nview.GetZDO().GetString(index + "_item", "");

    /// <summary>
    /// This stub writes the slot's item name straight into the record; the game's armor stand sends
    /// such changes to the record's owner by RPC.
    /// </summary>
    public bool UseItem(Switch caller, Humanoid user, ItemDrop.ItemData item)
    {
        int index = SlotIndex(caller);
        string held = GetItemName(index);
        if (item == null)
        {
            if (held == "" || user.GetInventory().AddItem(held, 1, 1, 0, 0L, "") == null) return false;
            m_nview.GetZDO().Set(index + "_item", "");
            return true;
        }
        if (held != "" || item.m_shared.m_itemType != m_slots[index].m_slot || !item.m_dropPrefab) return false;
        if (user.IsItemEquiped(item)) user.UnequipItem(item, false);
        m_nview.GetZDO().Set(index + "_item", item.m_dropPrefab.name);
        user.GetInventory().RemoveItem(item, 1);
        return true;
    }

    public void OnDestroyed()
    {
        for (int i = 0; i < m_slots.Count; i++)
        {
            string held = GetItemName(i);
            GameObject prefab = held == "" ? null : ObjectDB.instance.GetItemPrefab(held);
            if (prefab) Instantiate(prefab, transform.position + Vector3.up, Quaternion.identity);
            m_nview.GetZDO().Set(i + "_item", "");
        }
    }
}

public class WearNTear : MonoBehaviour
{
    public Action m_onDestroyed;

    /// <summary>
    /// This stub runs the destroyed callback and removes the object at once; the game's WearNTear
    /// goes through the owner by RPC and plays destroy effects.
    /// </summary>
    public void Remove()
    {
        m_onDestroyed?.Invoke();
        ZNetScene.instance.Destroy(gameObject);
    }
}
