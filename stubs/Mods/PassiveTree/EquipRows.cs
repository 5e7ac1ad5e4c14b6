// Stand-in for the talent-tree plug-in's inventory rows: talents add rows to the local player's grid, and a row of gear cells follows its visible rows.
using UnityEngine;

namespace PassiveTree
{
    public static class TradeMechanics
    {
        public static int applied;
    }
}

namespace PassiveTree.Gear
{
    public static class EquipRows
    {
        public static int visible = 4;
        public static int learned;

        public static int TalentRows => learned;

        public static bool Owns(Inventory inventory) => Player.m_localPlayer && inventory == Player.m_localPlayer.GetInventory();

        // A learned or refunded talent changes the visible rows by the difference; the gear cells move with them.
        public static void SetTalentRows(Player player, int rows)
        {
            learned = rows;
            int change = rows - TradeMechanics.applied;
            TradeMechanics.applied = rows;
            if (Owns(player.GetInventory())) MoveRows(player, visible + change);
        }

        public static int UsedVisible(Inventory inventory) => inventory.GetAllItems().FindAll(item => item.m_gridPos.y < visible).Count;

        public static void MoveRows(Player player, int rows)
        {
            Inventory inventory = player.GetInventory();
            foreach (ItemDrop.ItemData item in inventory.GetAllItems())
                if (item.m_gridPos.y == visible) item.m_gridPos = new Vector2i(item.m_gridPos.x, rows);
            visible = rows;
            inventory.m_height = rows + 1;
        }
    }
}

namespace Valheiman.Api
{
    public static class Equipment
    {
        public static int BackpackRows(Player player) => PassiveTree.Gear.EquipRows.visible;

        public static bool SetBackpackRows(Player player, int rows)
        {
            if (!PassiveTree.Gear.EquipRows.Owns(player.GetInventory())) return false;
            PassiveTree.Gear.EquipRows.MoveRows(player, rows);
            return true;
        }

        public static bool IsCellPosition(Player player, Vector2i pos) => pos.y == PassiveTree.Gear.EquipRows.visible && pos.x >= 0 && pos.x < player.GetInventory().GetWidth();
    }
}
