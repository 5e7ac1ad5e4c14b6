/*
 * Keeps the local player's equipped pack in a private one-cell inventory for each player, outside
 * the normal grid, and lets other clients see it through a tier value published on the player's
 * network object. Prefixes and postfixes registered by PackHooks send use, equip, unequip,
 * equipped checks and weight for pack items through Toggle, and wrap death and tombstone handling
 * so the pack moves into the normal inventory for the grave and back afterwards. Every transfer
 * ends in NotifyTransfer, which saves the slot into the player's custom data, refreshes the
 * backpack inventory, raises the inventory change and republishes the tier. A failed Load freezes
 * the state, so Save never overwrites the stored data.
 */
using System;
using System.Runtime.CompilerServices;
using HarmonyLib;
using UnityEngine;
namespace OctoPack {
 static class PackEquipment {
  /// <summary>
  /// Failed marks a load that threw; while it is set, Item returns null and Save, Toggle and
  /// recovery do nothing, which leaves the saved text untouched.
  /// </summary>
  sealed class State { internal Inventory Slot = new Inventory("OctoPack equipment", null, 1, 1); internal bool Failed; }
  /// <summary>
  /// Keyed weakly by Player, so a state goes away with its player object; entries are created by
  /// Load or lazily through GetValue.
  /// </summary>
  static readonly ConditionalWeakTable<Player, State> states = new ConditionalWeakTable<Player, State>();
  const string SaveKey = "OctoPack.EquippedPack.v1";
  internal const string NetworkKey = "OctoPack.EquippedTier.v1";
  /// <summary>
  /// Returns null when the player has no state, the state failed to load or the slot is empty.
  /// </summary>
  internal static ItemDrop.ItemData Item(Player p) { State s; return p && states.TryGetValue(p, out s) && !s.Failed && s.Slot.GetAllItems().Count > 0 ? s.Slot.GetAllItems()[0] : null; }
  internal static bool Equipped(Player p) {
   if (!p) return false;
   // Only the local player has a real slot; other players are judged by the tier published on
   // their network object.
   if (p == Player.m_localPlayer) return Item(p) != null;
   ZNetView view = p.GetComponent<ZNetView>();
   return view && view.GetZDO() != null && view.GetZDO().GetInt(NetworkKey, 0) > 0;
  }
  internal static int Mask(Player p) {
   if (!p) return 0;
   if (p == Player.m_localPlayer) { ItemDrop.ItemData equipped = Item(p); return equipped != null ? PackUpgradePolicy.Mask(PackItems.Tier(equipped)) : 0; }
   ZNetView view = p.GetComponent<ZNetView>(); int tier = view && view.GetZDO() != null ? view.GetZDO().GetInt(NetworkKey, 0) : 0;
   // The network value is the tier plus one, so 0 means no pack; a published 3, for example, gives
   // the mask for tier 2.
   return tier > 0 ? PackUpgradePolicy.Mask(tier - 1) : 0;
  }
  /// <summary>
  /// Both read only the local slot, so they return 0 for players without a loaded state.
  /// </summary>
  internal static int Extra(Player p) { return Item(p) != null ? PackUpgradePolicy.Slots(PackItems.Tier(Item(p))) : 0; }
  internal static int Carry(Player p) { return Item(p) != null ? PackUpgradePolicy.Carry(PackItems.Tier(Item(p))) : 0; }
  internal static bool CanRecover(Player p) { State s; return p && p == Player.m_localPlayer && states.TryGetValue(p, out s) && !s.Failed && s.Slot.GetAllItems().Count == 0; }
  internal static bool Recover(Player p, Inventory source, ItemDrop.ItemData item) {
   if (!CanRecover(p) || !source.ContainsItem(item) || !PackItems.Is(item)) return false;
   // The cargo plan is taken while the pack is still in source and is replayed by Restore after
   // the move.
   var cargo = PackCargo.Plan(p, item); var slot = states.GetValue(p, _ => new State()).Slot;
   // If AddItem fails inside the Permit scope, the pack stays in source and nothing else changes.
   using (PortablePacks.Permit()) { if (!slot.AddItem(item)) return false; }
   source.RemoveItem(item); GraveLoadout.ClearPack(item); BackpackInventory.RefreshNow(p); PackCargo.Restore(p, item, cargo); NotifyTransfer(p); return true;
  }
  internal static void Load(Player p) {
   // Always replaces any earlier state, so a reload discards the slot held in memory.
   states.Remove(p); var state = new State(); states.Add(p, state); string data;
   if (!p.m_customData.TryGetValue(SaveKey, out data) || string.IsNullOrEmpty(data)) return;
   try { using (PortablePacks.Permit()) state.Slot.Load(new ZPackage(data), false); PackItems.DecorateInventory(state.Slot);
    // A slot with more than one item, or with an item that is not a pack, is treated as corrupt
    // like a parse error; any failure sets Failed and keeps the custom data entry as it is.
    if (state.Slot.GetAllItems().Count > 1 || (state.Slot.GetAllItems().Count == 1 && !PackItems.Is(state.Slot.GetAllItems()[0]))) throw new InvalidOperationException("Invalid dedicated pack slot contents"); }
   catch (Exception e) { state.Failed = true; BackpackPlugin.Instance.Report(new InvalidOperationException("Equipped backpack data could not be loaded; original data retained.", e)); }
  }
  internal static void Save(Player p) {
   State s; if (!p || !states.TryGetValue(p, out s) || s.Failed) return;
   // The slot is stored under SaveKey as base64 of the game's package format.
   ZPackage z = new ZPackage(); s.Slot.Save(z); p.m_customData[SaveKey] = z.GetBase64(); Publish(p);
  }
  static void Publish(Player p) {
   ZNetView view = p.GetComponent<ZNetView>(); ZDO zdo = view ? view.GetZDO() : null;
   int tier = Item(p) != null ? PackItems.Tier(Item(p)) + 1 : 0;
   // Reading with a default of -1 forces a first write even when the tier is 0; only the owner
   // writes, and only when the value differs.
   if (view && view.IsOwner() && zdo != null && zdo.GetInt(NetworkKey, -1) != tier) zdo.Set(NetworkKey, tier);
  }
  /// <summary>
  /// Calls Ensure on every VisEquipment in the scene, not only this player's, on each call.
  /// </summary>
  internal static void Tick(Player p) { GraveLoadout.Restore(p); Publish(p); foreach (VisEquipment visual in UnityEngine.Object.FindObjectsByType<VisEquipment>(FindObjectsSortMode.None)) BackpackPlugin.Instance.Ensure(visual); }
  internal static ItemDrop.ItemData Find(Player p, int tier) {
   ItemDrop.ItemData equipped = Item(p); if (equipped != null && PackItems.Tier(equipped) == tier) return equipped;
   // The equipped pack is preferred over an inventory copy of the same tier; returns null if
   // neither exists.
   foreach (ItemDrop.ItemData item in p.GetInventory().GetAllItems()) if (PackItems.Is(item) && PackItems.Tier(item) == tier) return item; return null;
  }
  internal static void Toggle(Player p, ItemDrop.ItemData item) {
   if (!p || p != Player.m_localPlayer) return;
   State s; if (!states.TryGetValue(p, out s)) { Load(p); s = states.GetValue(p, _ => new State()); } if (s.Failed) return;
   Inventory inv = p.GetInventory(); ItemDrop.ItemData old = Item(p);
   // A pack that still has contents is dropped instead of being taken into the inventory; if the
   // clicked item was that pack the toggle ends, otherwise the new pack can then be equipped.
   if (old != null && BackpackInventory.HasContents(p)) {
    if (!PortablePacks.Drop(p)) return;
    if (item == old) return; old = null;
   }
   if (old != null) {
    int width = inv.GetWidth(); int rows = BackpackInventory.BaseRows(p); int x = -1, y = -1;
    // Scans only the base rows in reading order: break leaves the column loop and the x < 0
    // condition stops the row loop; with width 8 and cell (0,0) full, for example, (1,0) is
    // chosen.
    for (int row = 0; row < rows && x < 0; row++) for (int column = 0; column < width; column++) if (inv.GetItemAt(column, row) == null) { x = column; y = row; break; }
    if (x < 0) { Message(p, "Free a normal inventory slot before removing the pack."); return; }
    // The old pack is placed at that cell before it leaves the slot; clearing item when it was the
    // old pack turns this call into a plain unequip.
    if (!Place(inv, old, x, y)) return; s.Slot.RemoveItem(old); old.m_equipped = false; if (item == old) item = null;
   }
   // Equips only a pack that is currently in the main inventory; if AddItem fails, the pack stays
   // there.
   if (item != null && PackItems.Is(item) && inv.ContainsItem(item)) {
    var cargo = PackCargo.Plan(p, item);
    using (PortablePacks.Permit()) { if (s.Slot.AddItem(item)) { inv.RemoveItem(item); PackItems.Decorate(item); GraveLoadout.ClearPack(item); BackpackInventory.RefreshNow(p); PackCargo.Restore(p, item, cargo); } }
   }
   // Runs even when nothing moved, so saving and refreshing follow every toggle attempt.
   NotifyTransfer(p);
  }
  internal static bool StoreOnStand(Player p, Func<ItemDrop.ItemData, bool> commit) {
   if (!p || p != Player.m_localPlayer || p.IsDead()) return false; var equipped = Item(p); if (equipped == null) return false;
   var cargo = PackCargo.Capture(p, equipped); var inv = p.GetInventory();
   // Refuses unless every captured cargo item is still in the inventory, then lets commit decide;
   // a false result leaves everything unchanged.
   if (cargo.Source.Exists(item => !inv.ContainsItem(item))) return false;
   if (!commit(cargo.Pack)) return false;
   // Equipped cargo items are unequipped one at a time; a failure is reported and the remaining
   // items still continue.
   foreach (ItemDrop.ItemData item in cargo.Source) if (item.m_equipped) { try { p.UnequipItem(item, false); } catch (Exception e) { BackpackPlugin.Instance.Report(e); } }
   // Cargo and the pack are removed straight from the lists that GetAllItems returns, only after
   // commit has accepted the pack.
   foreach (ItemDrop.ItemData item in cargo.Source) inv.GetAllItems().Remove(item);
   states.GetValue(p, _ => new State()).Slot.GetAllItems().Remove(equipped); equipped.m_equipped = false;
   NotifyTransfer(p); return true;
  }
  internal static bool PickupDetached(Player p, ItemDrop.ItemData source) {
   if (!CanRecover(p)) { PortablePacks.Notice(p, "Take off your current backpack before picking up another."); return false; }
   // Works on a clone and leaves the source item to the caller.
   var item = source.Clone(); PackItems.Decorate(item); GraveLoadout.ClearPack(item);
   var cargo = PackCargo.Plan(p, item); var slot = states.GetValue(p, _ => new State()).Slot;
   using (PortablePacks.Permit()) { if (!slot.AddItem(item)) return false; }
   // If the refresh throws, the clone is taken back out of the slot before the exception
   // propagates.
   try { BackpackInventory.RefreshNow(p); } catch { slot.GetAllItems().Remove(item); throw; }
   PackCargo.Restore(p, item, cargo); NotifyTransfer(p); return true;
  }
  static void NotifyTransfer(Player p) {
   // Each step has its own try, so a failure in one still lets the later steps run; errors go to
   // Report.
   try { Save(p); } catch (Exception e) { BackpackPlugin.Instance.Report(e); }
   try { BackpackInventory.RefreshNow(p); } catch (Exception e) { BackpackPlugin.Instance.Report(e); }
   // Changed is invoked by reflection with both flags false to raise the inventory change
   // handling.
   try { AccessTools.Method(typeof(Inventory), "Changed", new Type[] { typeof(bool), typeof(bool) }).Invoke(p.GetInventory(), new object[] { false, false }); } catch (Exception e) { BackpackPlugin.Instance.Report(e); }
   try { Tick(p); } catch (Exception e) { BackpackPlugin.Instance.Report(e); }
  }
  /// <summary>
  /// Calls Inventory.AddItem(item, amount, x, y, bool) by reflection with amount 1 at cell (x, y);
  /// its bool result is the placement outcome.
  /// </summary>
  static bool Place(Inventory inv, ItemDrop.ItemData item, int x, int y) { return (bool)AccessTools.Method(typeof(Inventory), "AddItem", new Type[] { typeof(ItemDrop.ItemData), typeof(int), typeof(int), typeof(int), typeof(bool) }).Invoke(inv, new object[] { item, 1, x, y, true }); }
  static void Message(Player p, string text) { p.Message(MessageHud.MessageType.Center, text); }
  /// <summary>
  /// Returning true lets the game handle items that are not packs; for packs these prefixes run
  /// Toggle and return false to skip the original.
  /// </summary>
  internal static bool Use(Humanoid __instance, ItemDrop.ItemData item) { if (!PackItems.Is(item)) return true; Toggle(__instance as Player, item); return false; }
  /// <summary>
  /// __result reports whether the item ended up in the pack slot.
  /// </summary>
  internal static bool Equip(Humanoid __instance, ItemDrop.ItemData item, ref bool __result) { if (!PackItems.Is(item)) return true; Toggle(__instance as Player, item); __result = Item(__instance as Player) == item; return false; }
  /// <summary>
  /// Toggles only when this exact item is the equipped pack; other pack items are ignored but still
  /// skip the original.
  /// </summary>
  internal static bool Unequip(Humanoid __instance, ItemDrop.ItemData item) { if (!PackItems.Is(item)) return true; if (Item(__instance as Player) == item) Toggle(__instance as Player, item); return false; }
  /// <summary>
  /// Reports a pack as equipped only when it is the item in the slot.
  /// </summary>
  internal static void IsEquipped(Humanoid __instance, ItemDrop.ItemData item, ref bool __result) { if (PackItems.Is(item)) __result = Item(__instance as Player) == item; }
  /// <summary>
  /// The pack sits outside the main grid, so its weight is added to the local player's inventory
  /// total.
  /// </summary>
  internal static void Weight(Inventory __instance, ref float __result) { Player p = Player.m_localPlayer; if (p && p.GetInventory() == __instance && Item(p) != null) __result += Item(p).m_shared.m_weight; }

  /// <summary>
  /// Records the grave loadout, then places the pack in the main inventory at column 0, row equal
  /// to the inventory height, so the tombstone can take it; __state holds the item at that cell, or
  /// null if placement failed.
  /// </summary>
  [HarmonyPriority(Priority.First)]
  internal static void BeforeTombstone(Player __instance, out ItemDrop.ItemData __state) { GraveLoadout.Capture(__instance); var item = Item(__instance); __state = item; if (item == null) return;
   Inventory inv = __instance.GetInventory(); int y = inv.GetHeight(); if (Place(inv, item, 0, y)) {
    states.GetValue(__instance, _ => new State()).Slot.RemoveItem(item); __state = inv.GetItemAt(0, y); Save(__instance);
   } else __state = null; }
  /// <summary>
  /// If the pack is still in the inventory after the tombstone was made, it goes back into the
  /// slot; the state is saved in either case.
  /// </summary>
  internal static void AfterTombstone(Player __instance, ItemDrop.ItemData __state) { if (__state != null && __instance.GetInventory().ContainsItem(__state)) { if (states.GetValue(__instance, _ => new State()).Slot.AddItem(__state)) { __instance.GetInventory().RemoveItem(__state); GraveLoadout.ClearPack(__state); } Save(__instance); } }
 }

 static class PackHooks {
  /// <summary>
  /// The Patch arguments are, in order: original, prefix, postfix, transpiler and finalizer.
  /// </summary>
  internal static void Patch(Harmony h) {
   Hook(h, typeof(Humanoid), "UseItem", typeof(PackEquipment), "Use", null);
   Hook(h, typeof(Humanoid), "EquipItem", typeof(PackEquipment), "Equip", null); Hook(h, typeof(Humanoid), "UnequipItem", typeof(PackEquipment), "Unequip", null);
   Hook(h, typeof(Humanoid), "IsItemEquiped", typeof(PackEquipment), null, "IsEquipped"); Hook(h, typeof(Inventory), "GetTotalWeight", typeof(PackEquipment), null, "Weight");
   // BeginDeath runs first and before the equipment slots bridge; EndDeath is a finalizer, so it
   // runs even if OnDeath throws.
   h.Patch(AccessTools.Method(typeof(Player), "OnDeath"), new HarmonyMethod(typeof(GraveLoadout), "BeginDeath") { priority = Priority.First, before = new[] { EquipmentSlotsBridge.Guid } }, null, null, new HarmonyMethod(typeof(GraveLoadout), "EndDeath"), null);
   // A second, separate first-priority prefix on OnDeath for PerformanceProbe.
   h.Patch(AccessTools.Method(typeof(Player), "OnDeath"), new HarmonyMethod(typeof(PerformanceProbe), "Death") { priority = Priority.First }, null, null, null, null);
   Hook(h, typeof(Player), "CreateTombStone", typeof(PackEquipment), "BeforeTombstone", "AfterTombstone");
   Hook(h, typeof(Inventory), "MoveAll", typeof(GraveLoadout), "BeforeMoveAll", "AfterMoveAll");
   h.Patch(AccessTools.Method(typeof(Inventory), "Changed", new Type[] { typeof(bool), typeof(bool) }), null, new HarmonyMethod(typeof(GraveLoadout), "InventoryChanged"), null, null, null);
   // Brackets EasyFitInInventory: BeginFit runs ahead of the bridge, AfterFit runs last and after
   // it, and EndFit runs as a finalizer.
   h.Patch(AccessTools.Method(typeof(TombStone), "EasyFitInInventory"), new HarmonyMethod(typeof(GraveLoadout), "BeginFit") { priority = Priority.First, before = new[] { EquipmentSlotsBridge.Guid } }, new HarmonyMethod(typeof(GraveLoadout), "AfterFit") { priority = Priority.Last, after = new[] { EquipmentSlotsBridge.Guid } }, null, new HarmonyMethod(typeof(GraveLoadout), "EndFit"), null);
   // CaptureFitWeight is a prefix ordered last and after the bridge, so it runs after the other
   // prefixes, including the bridge's.
   h.Patch(AccessTools.Method(typeof(TombStone), "EasyFitInInventory"), new HarmonyMethod(typeof(GraveLoadout), "CaptureFitWeight") { priority = Priority.Last, after = new[] { EquipmentSlotsBridge.Guid } }, null, null, null, null);
   Hook(h, typeof(InventoryGui), "DoCrafting", typeof(PackItems), "Craft", "AfterCraft");
   h.Patch(AccessTools.Method(typeof(Player), "HaveRequirements", new[] { typeof(Recipe), typeof(bool), typeof(int), typeof(int) }), null, new HarmonyMethod(typeof(PackItems), "Requirements"), null, null, null);
   h.Patch(AccessTools.Method(typeof(Inventory), "CountItems", new[] { typeof(string), typeof(int), typeof(bool) }), null, new HarmonyMethod(typeof(PackItems), "Count"), null, null, null);
  }
  /// <summary>
  /// Finds the target by name alone and attaches the named prefix and postfix from patch when they
  /// are given.
  /// </summary>
  static void Hook(Harmony h, Type type, string method, Type patch, string prefix, string postfix) { h.Patch(AccessTools.Method(type, method), prefix == null ? null : new HarmonyMethod(patch, prefix), postfix == null ? null : new HarmonyMethod(patch, postfix), null, null, null); }
 }
}
