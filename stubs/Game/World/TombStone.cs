// Stand-in for the game's Container (its inventory, open, take all) and the player's TombStone.
using System;
using UnityEngine;

public class Container : MonoBehaviour
{
    public string m_name = "Container";
    public int m_width = 4, m_height = 2;
    public ZNetView m_nview;
    public Inventory m_inventory;
    public Action m_onTakeAllSuccess;

    public void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        m_inventory = new Inventory(m_name, null, m_width, m_height);
    }

    public Inventory GetInventory() => m_inventory;

    /// <summary>
    /// This stub opens the inventory at once; the game's container first asks the record's owner by
    /// RPC and applies its privacy check.
    /// </summary>
    public bool Interact(Humanoid character, bool hold, bool alt)
    {
        if (hold || character != Player.m_localPlayer || !PrivateArea.CheckAccess(transform.position)) return false;
        InventoryGui.instance.Show(this);
        return true;
    }

    /// <summary>
    /// This stub moves the items here at once; the game's container requests them from the owner by
    /// RPC.
    /// </summary>
    public bool TakeAll(Humanoid character)
    {
        if (!PrivateArea.CheckAccess(transform.position)) return false;
        if (!m_nview.IsOwner()) m_nview.ClaimOwnership();
        character.GetInventory().MoveAll(m_inventory);
        m_onTakeAllSuccess?.Invoke();
        return true;
    }
}

public class TombStone : MonoBehaviour
{
    public Container m_container;
    public ZNetView m_nview;

    public void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        m_container = GetComponent<Container>();
        m_container.m_onTakeAllSuccess = OnTakeAllSuccess;
    }

    public bool Interact(Humanoid character, bool hold, bool alt)
    {
        if (!hold) return m_container.Interact(character, false, alt);
        return character is Player player && EasyFitInInventory(player) && m_container.TakeAll(character);
    }

    public bool EasyFitInInventory(Player player)
    {
        int free = player.GetInventory().GetEmptySlots() - m_container.GetInventory().NrOfItems();
        if (free < 0)
        {
            foreach (ItemDrop.ItemData item in m_container.GetInventory().GetAllItems())
                if (player.GetInventory().FindFreeStackSpace(item.m_shared.m_name, item.m_worldLevel) >= item.m_stack) free++;
            if (free < 0) return false;
        }
        return player.GetInventory().GetTotalWeight() + m_container.GetInventory().GetTotalWeight() <= player.GetMaxCarryWeight();
    }

    public void OnTakeAllSuccess()
    {
        Player player = Player.m_localPlayer;
        if (player) player.Message(MessageHud.MessageType.Center, "$piece_tombstone_recovered");
    }

    public void Update()
    {
        if (m_nview.GetZDO() != null && m_nview.IsOwner() && m_container.GetInventory().NrOfItems() == 0) ZNetScene.instance.Destroy(gameObject);
    }
}
