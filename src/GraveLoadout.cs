/*
 * On the local player's death, marks the equipped backpack and the items in its extra grid rows by
 * writing the player's ID and a cell index into their custom data. When those items come back into
 * the inventory, the code re-equips the pack and puts the items back into their old cells. The
 * hook methods take Harmony-style parameters. BeginDeath and EndDeath wrap Capture. BeforeMoveAll
 * and AfterMoveAll call Restore directly, and InventoryChanged queues the inventory for Drain to
 * restore later. BeginFit, CaptureFitWeight and AfterFit share a thread-static FitPreview, so a
 * fit check counts the pack's extra cells before the pack is equipped. The static restoring flag
 * blocks Restore from running again inside itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;
namespace OctoPack
{
    internal static class GraveLoadout
    {
        /// <summary>
        /// Capture writes these four keys and Clear removes them. Owner holds the player ID as an
        /// invariant-culture string, and Cell holds the index into the extra area.
        /// </summary>
        private const string Owner = "OctoPack.GraveOwner.v1";
        private const string Cell = "OctoPack.GraveCell.v1";
        private const string Pack = "OctoPack.GravePack.v1";
        private const string Selected = "OctoPack.GraveSelected.v1";
        /// <summary>
        /// Each item key marks an add-on item, and the matching Wanted key holds that item's
        /// equipped flag; the Wanted method pairs them.
        /// </summary>
        private const string Lantern = "OctoPack_addon_Lantern.Item.v1";
        private const string LanternWanted = "OctoPack_addon_Lantern.Equipped.v1";
        private const string Arm = "OctoPack_addon_LanternArm.Item.v1";
        private const string ArmWanted = "OctoPack_addon_LanternArm.Equipped.v1";
        private const string Camp = "OctoPack_addon_Camping.Item.v1";
        private const string CampWanted = "OctoPack_addon_Camping.Equipped.v1";
        /// <summary>
        /// Restore calls Inventory.Changed. If that raises InventoryChanged again, this flag stops
        /// the inventory from being queued a second time.
        /// </summary>
        private static bool restoring;
        /// <summary>
        /// Set by InventoryChanged and taken by Drain, so a change is restored later instead of
        /// inside the change callback.
        /// </summary>
        private static Inventory pendingInventory;
        [ThreadStatic] private static Player capturedDeath;
        [ThreadStatic] private static FitPreview preview;

        internal static void InventoryChanged(Inventory __instance)
        {
            Player local = Player.m_localPlayer;
            if (!restoring && local && __instance == local.GetInventory()) pendingInventory = __instance;
        }
        /// <summary>
        /// The field is cleared before Restore runs, so one queued change causes at most one
        /// restore, and only if it is still the player's inventory.
        /// </summary>
        internal static void Drain(Player p) { Inventory inv = pendingInventory; pendingInventory = null; if (p && inv == p.GetInventory()) Restore(p); }
        /// <summary>
        /// The previous value is saved in __state and put back by EndDeath, so a call that nests on
        /// one thread for the same player finds the marker and captures nothing.
        /// </summary>
        internal static void BeginDeath(Player __instance, out Player __state) { __state = capturedDeath; Capture(__instance); capturedDeath = __instance; }
        internal static void EndDeath(Player __state) { capturedDeath = __state; }
        internal static void BeginFit(Player __0, Container ___m_container, out FitPreview __state)
        {
            // The outer preview is handed to EndFit through __state, and the field is reset so a
            // preview left from an earlier call is never reused.
            __state = preview; preview = null; Player p = __0;
            if (!p || p != Player.m_localPlayer || p.IsDead() || !___m_container || !PackEquipment.CanRecover(p)) return;
            // The first item tagged with this player's ID and the pack marker that is also a pack
            // item becomes the preview. Extra and Carry stay 0 when InventoryBenefits is off.
            foreach (ItemDrop.ItemData item in ___m_container.GetInventory().GetAllItems()) if (Own(item, ID(p)) && item.m_customData.ContainsKey(Pack) && PackItems.Is(item))
            { bool benefits = BackpackPlugin.Instance.InventoryBenefits.Value; int tier = PackItems.Tier(item); preview = new FitPreview { Inventory = p.GetInventory(), Pack = item, Extra = benefits ? PackUpgradePolicy.Slots(tier) : 0, Carry = benefits ? PackUpgradePolicy.Carry(tier) : 0 }; return; }
        }
        internal static void EndFit(FitPreview __state) { preview = __state; }
        /// <summary>
        /// The carry limit is stored here, between BeginFit and AfterFit, so AfterFit can compare
        /// weights against it.
        /// </summary>
        internal static void CaptureFitWeight(Player __0) { if (__0 && Preview(__0.GetInventory()) != null) preview.CarryLimit = __0.GetMaxCarryWeight(); }
        internal static void AfterFit(Player __0, Container ___m_container, ref bool __result)
        {
            // Only a negative result is reconsidered, and only when the equipment-slots bridge is
            // present.
            if (__result || !__0 || !___m_container || !EquipmentSlotsBridge.Present) return;
            FitPreview p = Preview(__0.GetInventory()); Inventory source = ___m_container.GetInventory();
            if (p == null || !source.ContainsItem(p.Pack) || p.Inventory.GetTotalWeight() + source.GetTotalWeight() > p.CarryLimit) return;
            // PreviewEmptySlots adds one, and the minus one takes it back out. For example, 5 free
            // cells give 6, minus 1 is 5, and with 2 empty quick slots 7 items can fit.
            int available = PreviewEmptySlots(p.Inventory, BackpackInventory.BaseRows(__0), 0) - 1 + EquipmentSlotsBridge.EmptyQuickSlots;
            int needed = 0; HashSet<object> occupied = new HashSet<object>();
            // An item needs a grid cell if it has no recovery slot or if its slot is already
            // taken. For example, two items with the same slot: the first takes the slot and the
            // second counts as needed.
            foreach (ItemDrop.ItemData item in source.GetAllItems()) { if (item == p.Pack) continue; object slot = EquipmentSlotsBridge.RecoverySlot(item); if (slot == null || !occupied.Add(slot)) needed++; }
            __result = needed <= available;
        }
        internal static FitPreview Preview(Inventory inv) { return preview != null && preview.Inventory == inv ? preview : null; }
        internal static int PreviewCarry(Player p) { return p ? Preview(p.GetInventory())?.Carry ?? 0 : 0; }
        /// <summary>
        /// Without a matching preview this returns ordinaryFree. Otherwise rows = baseline +
        /// ceil(Extra/width); with width 8 and Extra 12 that is baseline + 2. A cell counts as free
        /// if it is unlocked and either empty or holding an equipment item, and the result is that
        /// count plus one.
        /// </summary>
        internal static int PreviewEmptySlots(Inventory inv, int baseline, int ordinaryFree)
        {
            FitPreview p = Preview(inv); if (p == null) return ordinaryFree; int free = 0, width = inv.GetWidth(), rows = baseline + (p.Extra + width - 1) / width;
            for (int y = 0; y < rows; y++) for (int x = 0; x < width; x++) if (BackpackCapacity.Unlocked(x, y, width, baseline, p.Extra)) { ItemDrop.ItemData item = inv.GetItemAt(x, y); if (item == null || BackpackInventory.EquipmentItem(Player.m_localPlayer, item)) free++; }
            return free + 1;
        }

        private static string ID(Player p) { return p.GetPlayerID().ToString(CultureInfo.InvariantCulture); }
        /// <summary>
        /// Reads the private m_gridPos and its x and y fields through reflection.
        /// </summary>
        private static void Position(ItemDrop.ItemData item, out int x, out int y) { object p = AccessTools.Field(typeof(ItemDrop.ItemData), "m_gridPos").GetValue(item); x = (int)AccessTools.Field(p.GetType(), "x").GetValue(p); y = (int)AccessTools.Field(p.GetType(), "y").GetValue(p); }

        internal static void Capture(Player p)
        {
            // The check against capturedDeath skips a nested death call on the same thread for a
            // player already captured.
            if (!p || p != Player.m_localPlayer || capturedDeath == p) return;
            ItemDrop.ItemData backpack = PackEquipment.Item(p); if (backpack == null) return;
            string id = ID(p); backpack.m_customData[Owner] = id; backpack.m_customData[Pack] = "1";
            int baseline = BackpackInventory.BaseRows(p), extra = PackEquipment.Extra(p), width = p.GetInventory().GetWidth();
            foreach (ItemDrop.ItemData item in p.GetInventory().GetAllItems())
            { Position(item, out int x, out int y); int index = (y - baseline) * width + x; if (y < baseline || x < 0 || x >= width || index < 0 || index >= extra) continue; Dictionary<string, string> d = item.m_customData; d[Owner] = id; d[Cell] = index.ToString(CultureInfo.InvariantCulture); string want = Wanted(item); if (want != null) d[Selected] = d.TryGetValue(want, out string tracked) && tracked == "1" ? "1" : "0"; }
        }
        internal static void BeforeMoveAll(Inventory __instance, Inventory __0)
        {
            Player p = Player.m_localPlayer; if (!p || p.IsDead() || __instance != p.GetInventory() || PackEquipment.Item(p) != null) return;
            // The list is copied because Recover changes the source inventory. Only the first
            // matching pack is recovered.
            foreach (ItemDrop.ItemData item in new List<ItemDrop.ItemData>(__0.GetAllItems()))
                if (Own(item, ID(p)) && item.m_customData.ContainsKey(Pack) && PackItems.Is(item)) { PackEquipment.Recover(p, __0, item); Restore(p); return; }
        }
        internal static void AfterMoveAll(Inventory __instance) { Player p = Player.m_localPlayer; if (p && __instance == p.GetInventory()) Restore(p); }
        internal static void Restore(Player p)
        {
            if (restoring || !p || p != Player.m_localPlayer || p.IsDead()) return;
            restoring = true;
            try
            {
                string id = ID(p); Inventory inv = p.GetInventory();
                var items = new List<ItemDrop.ItemData>(inv.GetAllItems());
                // With no pack equipped, the first owned and marked pack in the inventory is
                // toggled on. If it did not become equipped the loop stops; if it did, its tags
                // are cleared and the state is saved.
                if (PackEquipment.Item(p) == null) foreach (ItemDrop.ItemData fallback in items) if (Own(fallback, id) && fallback.m_customData.ContainsKey(Pack) && PackItems.Is(fallback))
                    { PackEquipment.Toggle(p, fallback); if (PackEquipment.Item(p) != fallback) break; Clear(fallback); PackEquipment.Save(p); break; }
                if (PackEquipment.Item(p) == null) return;
                int baseline = BackpackInventory.BaseRows(p), width = inv.GetWidth(), extra = PackEquipment.Extra(p); bool moved = false;
                var saved = new List<ItemDrop.ItemData>(); var requested = new Dictionary<ItemDrop.ItemData, int>();
                // Only items still in the inventory, owned by this player, and with a Cell value
                // that parses as an int take part.
                foreach (ItemDrop.ItemData item in items) if (inv.ContainsItem(item) && Own(item, id) && item.m_customData.TryGetValue(Cell, out string index) && int.TryParse(index, out int value)) { saved.Add(item); requested[item] = value; }
                if (saved.Count == 0) return;
                var tagged = new HashSet<ItemDrop.ItemData>(saved); var occupied = new HashSet<int>();
                // Cells held by untagged items are reserved, so the saved items never land on
                // them.
                foreach (ItemDrop.ItemData item in items) if (!tagged.Contains(item))
                { Position(item, out int x, out int y); if (x >= 0 && x < width && y >= baseline) occupied.Add((y - baseline) * width + x); }
                var assignment = new Dictionary<ItemDrop.ItemData, int>();
                // First pass: each item gets its requested cell if that cell is within range and
                // still free.
                foreach (ItemDrop.ItemData item in saved) { int value = requested[item]; if (value >= 0 && value < extra && occupied.Add(value)) assignment[item] = value; }
                // Second pass: each item still without a cell gets the lowest free cell, or
                // nothing if the extra area is full.
                foreach (ItemDrop.ItemData item in saved) if (!assignment.ContainsKey(item)) { for (int value = 0; value < extra; value++) if (occupied.Add(value)) { assignment[item] = value; break; } }
                // An unassigned item stays where it is, so any item assigned to that same cell
                // loses its assignment. That item now stays put too and may block another, so the
                // loop repeats until nothing changes.
                bool again; do { again = false; foreach (ItemDrop.ItemData item in saved) if (!assignment.ContainsKey(item))
                { Position(item, out int x, out int y); int cell = (y - baseline) * width + x; if (x < 0 || x >= width || y < baseline) continue;
                  foreach (ItemDrop.ItemData other in saved) if (assignment.TryGetValue(other, out int occupiedCell) && occupiedCell == cell) { assignment.Remove(other); again = true; } }
                } while (again);
                foreach (ItemDrop.ItemData item in saved) if (assignment.TryGetValue(item, out int value))
                {
                    FieldInfo grid = AccessTools.Field(typeof(ItemDrop.ItemData), "m_gridPos");
                    // The cell index is turned back into grid coordinates. With width 8 and
                    // baseline 4, index 11 gives (11 % 8, 4 + 11 / 8) = (3,5).
                    grid.SetValue(item, Activator.CreateInstance(grid.FieldType, value % width, baseline + value / width));
                    // The saved flag is written back to the add-on's equipped key. Lantern items
                    // also lose their RestoreCarry key.
                    if (item.m_customData.TryGetValue(Selected, out string wanted)) { string active = Wanted(item); if (active != null) item.m_customData[active] = wanted; if (item.m_customData.ContainsKey(Lantern)) item.m_customData.Remove("OctoPack_addon_Lantern.RestoreCarry.v1"); }
                    // Only placed items lose their tags. Items left unplaced keep them for a later
                    // restore.
                    Clear(item); moved = true;
                }
                // Changed(false, false) is called once through reflection after all moves, not
                // once per item.
                if (moved) AccessTools.Method(typeof(Inventory), "Changed", new[] { typeof(bool), typeof(bool) }).Invoke(inv, new object[] { false, false });
            }
            finally { restoring = false; }
        }
        private static string Wanted(ItemDrop.ItemData item)
        {
            // Checked in this order: lantern, then arm, then camping. An item with none of the
            // keys gives null.
            return item.m_customData.ContainsKey(Lantern) ? LanternWanted
                : item.m_customData.ContainsKey(Arm) ? ArmWanted
                : item.m_customData.ContainsKey(Camp) ? CampWanted
                : null;
        }
        private static bool Own(ItemDrop.ItemData item, string id) { return item.m_customData.TryGetValue(Owner, out string value) && value == id; }
        internal static void ClearPack(ItemDrop.ItemData item) { if (item != null) Clear(item); }
        private static void Clear(ItemDrop.ItemData item) { foreach (string key in new[] { Owner, Cell, Pack, Selected }) item.m_customData.Remove(key); }
        /// <summary>
        /// Holds one fit check's data: the player's inventory, the pack, the extra cells and carry
        /// granted, and the carry limit captured during the check.
        /// </summary>
        internal sealed class FitPreview { internal Inventory Inventory; internal int Extra; internal int Carry; internal ItemDrop.ItemData Pack; internal float CarryLimit; }
    }
}
