/*
 * Adds backpack rows below the player's normal inventory rows, then keeps the grid height, item
 * positions, free-slot counts and placement rules in step with how many backpack rows are
 * unlocked. Each tracked Inventory has a State holding the first backpack row (BaseHeight) and the
 * row counts last seen from EquipmentSlotsBridge or PathOfValheimanBridge. When either bridge
 * reports a change, that count is turned into a new baseline, and Rebase moves the non-equipment
 * items to match. Refresh, run from hooks and from the throttled Tick, then recomputes and applies
 * the height. Loading, ProviderPending and ProviderChanging stop Refresh from resizing during a
 * load, before the provider's first row call, and during a talent resize. Harmony prefixes on slot
 * search, add and click refuse locked cells unless they are equipment cells.
 */
using HarmonyLib;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace OctoPack;

internal static class BackpackInventory
{
    /// <summary>
    /// Custom-data key for BaseHeight, written on save. After load it is used only when it parses
    /// to a value from 1 to 32.
    /// </summary>
    private const string HeightKey = "OctoPack.BaseInventoryHeight";
    /// <summary>
    /// Custom-data key for VisibleRows at save time. LoadEquipmentRows reads it back as the
    /// previous visible row count; a missing or bad value counts as 0.
    /// </summary>
    private const string VisibleKey = "OctoPack.VisibleInventoryRows";
    /// <summary>
    /// BaseHeight is the first backpack row, and rows above it are the normal inventory. Extra is
    /// the unlock amount passed to BackpackCapacity. AppliedHeight is the height Refresh last set.
    /// EquipmentExtra, ProviderVisible and TalentRows are the bridge counts last seen, so a later
    /// difference becomes a baseline change.
    /// </summary>
    private sealed class State
    {
        internal int BaseHeight, Extra, AppliedHeight, EquipmentExtra, ProviderVisible, TalentRows;
        /// <summary>
        /// Loading spans BeforePlayerLoad to AfterPlayerLoad, ProviderPending spans the end of load
        /// to AfterPlayerRows, and ProviderChanging spans BeforeTalentRows to FinishTalentRows.
        /// Refresh returns at once while any of them is set.
        /// </summary>
        internal bool Loading, ProviderPending, ProviderChanging;
        /// <summary>
        /// Items that Rebase left in place as equipment. Rebase and Refresh classify items by this
        /// set instead of asking a bridge again, and Refresh resets it to null at its end.
        /// </summary>
        internal HashSet<ItemDrop.ItemData> EquipmentPending;
    }
    /// <summary>
    /// Harmony __state for a talent resize. It holds the positions of the non-equipment items
    /// captured before the resize, so FinishTalentRows can put them back.
    /// </summary>
    private sealed class TalentChange
    {
        internal State State;
        internal readonly Dictionary<ItemDrop.ItemData, Vector2Int> Contents = new Dictionary<ItemDrop.ItemData, Vector2Int>();
        internal readonly HashSet<ItemDrop.ItemData> Equipment = new HashSet<ItemDrop.ItemData>();
    }
    /// <summary>
    /// Only Track adds entries, so any inventory that was never tracked, such as a container, fails
    /// Active and gets unchanged game behaviour in every hook. Weak keys let the state go with its
    /// inventory.
    /// </summary>
    private static readonly ConditionalWeakTable<Inventory, State> states = new ConditionalWeakTable<Inventory, State>();
    private static readonly System.Reflection.FieldInfo Height = AccessTools.Field(typeof(Inventory), "m_height");
    private static readonly System.Reflection.FieldInfo GridInventory = AccessTools.Field(typeof(InventoryGrid), "m_inventory");
    private static readonly System.Reflection.FieldInfo Elements = AccessTools.Field(typeof(InventoryGrid), "m_elements");
    /// <summary>
    /// The game's integer grid vector, found by name. It is only ever handled as object and built
    /// through Activator.
    /// </summary>
    private static readonly System.Type GridPosType = AccessTools.TypeByName("Vector2i");
    private static readonly System.Reflection.FieldInfo ItemPos = AccessTools.Field(typeof(ItemDrop.ItemData), "m_gridPos");
    /// <summary>
    /// Cache of the x and y fields for each concrete vector type, filled by Pos on first use.
    /// </summary>
    private static readonly Dictionary<System.Type, System.Reflection.FieldInfo[]> gridFields = new Dictionary<System.Type, System.Reflection.FieldInfo[]>();
    /// <summary>
    /// -1 means off. SetPlayerRows sets it to the current base rows so any RowResize call before
    /// the FinishPlayerRows finalizer keeps that count.
    /// </summary>
    private static int protectedEquipmentRows = -1;
    /// <summary>
    /// Reads integer x and y fields by reflection, so it works for item positions and grid element
    /// positions whatever their concrete type.
    /// </summary>
    private static Vector2Int Pos(object p)
    {
        System.Type t = p.GetType();
        if (!gridFields.TryGetValue(t, out var fields)) gridFields[t] = fields = new[] { AccessTools.Field(t, "x"), AccessTools.Field(t, "y") };
        return new Vector2Int((int)fields[0].GetValue(p), (int)fields[1].GetValue(p));
    }
    private static Vector2Int ItemPosition(ItemDrop.ItemData item) => Pos(ItemPos.GetValue(item));

    private static BackpackPlugin Plugin => BackpackPlugin.Instance;

    /// <summary>
    /// Installs every hook. Add throws when a required target is missing, and bridge-specific hooks
    /// are only installed when that bridge is present.
    /// </summary>
    internal static void Patch(Harmony h)
    {
        Add(h, AccessTools.Method(typeof(Player), "Load", new[] { typeof(ZPackage) }), "BeforePlayerLoad", "AfterPlayerLoad");
        Add(h, AccessTools.Method(typeof(Player), "Save", new[] { typeof(ZPackage) }), "BeforePlayerSave", null);
        // SetPlayerRows runs first and before both other hook owners so it can take over the
        // resize. AfterPlayerRows runs last, and the finalizer resets protectedEquipmentRows even
        // if the call throws.
        h.Patch(AccessTools.Method(typeof(Player), "SetInventorySize", new[] { typeof(int) }), new HarmonyMethod(typeof(BackpackInventory), nameof(SetPlayerRows)) { priority = Priority.First, before = new[] { EquipmentSlotsBridge.Guid, "treextr.pathofvalheiman" } }, Ordered("AfterPlayerRows"), finalizer: new HarmonyMethod(typeof(BackpackInventory), nameof(FinishPlayerRows)));
        Add(h, AccessTools.Method(typeof(Inventory), "SetHeight", new[] { typeof(int) }), "SetInventoryHeight", null);
        if (EquipmentSlotsBridge.Present)
        {
            // LoadEquipmentRows runs first so it rewrites the row count during a load before other
            // prefixes read it. ProtectEquipmentRows runs last so it sees the final requested
            // count.
            h.Patch(EquipmentSlotsBridge.LoadResize, new HarmonyMethod(typeof(BackpackInventory), nameof(LoadEquipmentRows)) { priority = Priority.First });
            h.Patch(EquipmentSlotsBridge.RowResize, new HarmonyMethod(typeof(BackpackInventory), nameof(ProtectEquipmentRows)) { priority = Priority.Last });
        }
        if (PathOfValheimanBridge.Present)
        {
            h.Patch(PathOfValheimanBridge.TalentResize, new HarmonyMethod(typeof(BackpackInventory), nameof(BeforeTalentRows)) { priority = Priority.First }, finalizer: new HarmonyMethod(typeof(BackpackInventory), nameof(FinishTalentRows)));
            h.Patch(PathOfValheimanBridge.UsedVisible, postfix: new HarmonyMethod(typeof(BackpackInventory), nameof(ProviderUsedAfter)));
        }
        Add(h, AccessTools.Method(typeof(Player), "GetMaxCarryWeight"), null, "Carry");
        PackHooks.Patch(h);
        // The result is the reflected grid vector, passed by reference, so FindPrefix and
        // FindAfter supply the prefix and postfix as dynamic methods built for that type.
        h.Patch(AccessTools.Method(typeof(Inventory), "FindEmptySlot", new[] { typeof(bool) }), Ordered("FindPrefix"), Ordered("FindAfter"));
        Add(h, AccessTools.Method(typeof(Inventory), "GetEmptySlots"), null, "EmptySlotsAfter");
        Add(h, AccessTools.Method(typeof(Inventory), "CanAddItem", new[] { typeof(ItemDrop.ItemData), typeof(int) }), "CanAdd", "CanAddAfter");
        Add(h, AccessTools.Method(typeof(Inventory), "AddItem", new[] { typeof(ItemDrop.ItemData), typeof(int), typeof(int), typeof(int), typeof(bool) }), "AddAt", null);
        Add(h, AccessTools.Method(typeof(Inventory), "AddItem", new[] { typeof(ItemDrop.ItemData), GridPosType }), "AddPos", null);
        Add(h, AccessTools.Method(typeof(Inventory), "Load", new[] { typeof(ZPackage), typeof(bool) }), null, "LoadedInventory");
        Add(h, AccessTools.Method(typeof(InventoryGrid), "UpdateGui"), null, "Grid");
        Add(h, AccessTools.Method(typeof(InventoryGui), "UpdateInventory", new[] { typeof(Player) }), null, "PanelSize");
        Add(h, AccessTools.Method(typeof(InventoryGui), "OnSelectedItem"), "Selected", null);
        Add(h, AccessTools.Method(typeof(InventoryGui), "Update"), null, "AfterGuiUpdate");
    }
    /// <summary>
    /// A null name leaves that side unpatched.
    /// </summary>
    private static void Add(Harmony h, System.Reflection.MethodInfo target, string before, string after)
    {
        if (target == null) throw new System.MissingMethodException("Required backpack inventory hook missing");
        h.Patch(target, before == null ? null : Ordered(before), after == null ? null : Ordered(after));
    }
    /// <summary>
    /// Last priority, placed after both other hook owners, so these hooks see what those owners
    /// already did.
    /// </summary>
    private static HarmonyMethod Ordered(string name) => new HarmonyMethod(typeof(BackpackInventory), name) { priority = Priority.Last, after = new[] { EquipmentSlotsBridge.Guid, "treextr.pathofvalheiman" } };

    /// <summary>
    /// Creates State on first use. With the equipment bridge the baseline is its prefab rows plus
    /// extra rows; otherwise it is the provider's visible rows.
    /// </summary>
    private static State Track(Player p)
    {
        Inventory inv = p.GetInventory();
        if (states.TryGetValue(inv, out State s)) return s;
        s = new State { BaseHeight = EquipmentSlotsBridge.Present ? EquipmentSlotsBridge.PrefabRows + EquipmentSlotsBridge.ExtraRows : PathOfValheimanBridge.Visible(p), EquipmentExtra = EquipmentSlotsBridge.Present ? EquipmentSlotsBridge.ExtraRows : 0, TalentRows = PathOfValheimanBridge.TalentRows(p) };
        states.Add(inv, s);
        return s;
    }
    private static void BeforePlayerLoad(Player __instance)
    {
        State s = Track(__instance);
        s.Loading = true;
        // Writes the raw height field, bypassing the SetHeight hook. The value is the capacity for
        // 25 extra with no occupied row, plus 3 rows with the equipment bridge or 8 when the
        // provider owns the inventory.
        Height.SetValue(__instance.GetInventory(), BackpackCapacity.Height(__instance.GetInventory().GetWidth(), s.BaseHeight, 25, -1) + (EquipmentSlotsBridge.Present ? 3 : PathOfValheimanBridge.Owns(__instance.GetInventory()) ? 8 : 0));
    }
    /// <summary>
    /// Acts only during a load: it replaces the row count the equipment bridge is about to apply
    /// with one derived from the saved visible rows and item positions.
    /// </summary>
    private static void LoadEquipmentRows(ref int rows)
    {
        Player player = EquipmentSlotsBridge.CurrentPlayer;
        if (!player || !states.TryGetValue(player.GetInventory(), out State s) || !s.Loading) return;
        s.BaseHeight = rows + EquipmentSlotsBridge.ExtraRows;
        int visible = 0;
        int contentBottom = 0;
        int bottom = -1;
        Inventory inventory = player.GetInventory();
        if (player.m_customData.TryGetValue(VisibleKey, out string visibleValue)) int.TryParse(visibleValue, out visible);
        foreach (ItemDrop.ItemData item in inventory.GetAllItems())
        {
            object saved = EquipmentSlotsBridge.SavedSlot(item);
            if (saved != null)
            {
                Vector2Int slot = Pos(saved.GetType().GetProperty("GridPosition").GetValue(saved, null));
                // An item in its saved slot column lies at y = bottom + (slot.y - VisibleRows), so
                // subtracting that offset recovers the bottom it was saved against. contentBottom
                // keeps the largest such bottom.
                if (ItemPosition(item).x == slot.x) contentBottom = Mathf.Max(contentBottom, ItemPosition(item).y - (slot.y - EquipmentSlotsBridge.VisibleRows));
            }
        }
        // First estimate of the old bottom, with no occupied row (-1), used only to recognise
        // items still sitting in equipment slots.
        int oldBottom = BackpackLoadLayout.VisibleRows(visible, s.BaseHeight, Plugin.InventoryBenefits.Value ? 4 : 0, inventory.GetWidth(), -1, contentBottom);
        foreach (ItemDrop.ItemData item in inventory.GetAllItems())
        {
            object saved = EquipmentSlotsBridge.SavedSlot(item);
            Vector2Int position = ItemPosition(item);
            if (saved != null)
            {
                Vector2Int slot = Pos(saved.GetType().GetProperty("GridPosition").GetValue(saved, null));
                // For example, with oldBottom 6 and slot.y one past VisibleRows, an item at y 7 in
                // the slot's column is an equipment item and does not push the content bottom
                // down.
                if (position.x == slot.x && position.y == oldBottom + (slot.y - EquipmentSlotsBridge.VisibleRows)) continue;
            }
            bottom = Mathf.Max(bottom, position.y);
        }
        // ExtraRows is subtracted because the bridge adds it back, matching how BaseHeight was set
        // above.
        rows = BackpackLoadLayout.VisibleRows(visible, s.BaseHeight, Plugin.InventoryBenefits.Value ? 4 : 0, inventory.GetWidth(), bottom, contentBottom) - EquipmentSlotsBridge.ExtraRows;
    }
    /// <summary>
    /// Returning false skips the original. It does nothing for untracked or loading inventories,
    /// and when only the provider is present, because AfterPlayerRows handles that case. The count
    /// is clamped to at least 1 and saved under "invrows".
    /// </summary>
    private static bool SetPlayerRows(Player __instance, int rows)
    {
        if (!states.TryGetValue(__instance.GetInventory(), out State s) || s.Loading) return true;
        if (PathOfValheimanBridge.Present && !EquipmentSlotsBridge.Present) return true;
        rows = Mathf.Max(1, rows);
        Rebase(__instance, rows + (EquipmentSlotsBridge.Present ? EquipmentSlotsBridge.ExtraRows : 0));
        __instance.AddUniqueKeyValue("invrows", rows.ToString());
        Refresh(__instance);
        if (EquipmentSlotsBridge.Present) protectedEquipmentRows = EquipmentSlotsBridge.BaseRows;
        return false;
    }
    /// <summary>
    /// Provider-only case. It ends the ProviderPending wait set at load, then uses the rows clamped
    /// to 1–9 plus talent rows as the baseline; for example, rows 12 with 2 talent rows gives
    /// baseline 11.
    /// </summary>
    private static void AfterPlayerRows(Player __instance, int rows)
    {
        if (!PathOfValheimanBridge.Present || EquipmentSlotsBridge.Present || !Active(__instance.GetInventory(), out State s)) return;
        s.ProviderPending = false;
        s.TalentRows = PathOfValheimanBridge.TalentRows(__instance);
        Rebase(__instance, Mathf.Max(1, Mathf.Min(9, rows)) + s.TalentRows);
        s.ProviderVisible = PathOfValheimanBridge.Owns(__instance.GetInventory()) ? PathOfValheimanBridge.Visible(__instance) : 0;
        s.AppliedHeight = __instance.GetInventory().GetHeight();
        Refresh(__instance);
    }
    /// <summary>
    /// While protected, it lets the original run with the pinned count. Otherwise an outside call
    /// (not Refresh's own resize) is treated as a row change: it is applied here, later prefixes
    /// get the current count, and the original is skipped.
    /// </summary>
    private static bool ProtectEquipmentRows(ref int rows)
    {
        if (protectedEquipmentRows >= 0) { rows = protectedEquipmentRows; return true; }
        Player player = EquipmentSlotsBridge.CurrentPlayer;
        if (resizing || !player || !Active(player.GetInventory(), out _)) return true;
        player.AddUniqueKeyValue("invrows", Mathf.Max(1, rows).ToString());
        Rebase(player, Mathf.Max(1, rows) + EquipmentSlotsBridge.ExtraRows);
        Refresh(player);
        rows = EquipmentSlotsBridge.BaseRows;
        return false;
    }
    /// <summary>
    /// True only while Refresh invokes LoadResize, so the hooks ignore that call.
    /// </summary>
    private static bool resizing;
    /// <summary>
    /// Only for the local player's inventory and only without the equipment bridge. A height equal
    /// to AppliedHeight was set by Refresh and is skipped; any other height becomes the new
    /// baseline.
    /// </summary>
    private static bool SetInventoryHeight(Inventory __instance, int height)
    {
        if (resizing || EquipmentSlotsBridge.Present || !Active(__instance, out State s)) return true;
        Player p = Player.m_localPlayer;
        if (!p || p.GetInventory() != __instance) return true;
        if (height == s.AppliedHeight) return false;
        p.AddUniqueKeyValue("invrows", Mathf.Max(1, height).ToString());
        Rebase(p, Mathf.Max(1, height));
        Refresh(p);
        return false;
    }
    private static void SetPosition(ItemDrop.ItemData item, int x, int y) => ItemPos.SetValue(item, System.Activator.CreateInstance(GridPosType, x, y));
    /// <summary>
    /// Moves every non-equipment item to the new baseline with BackpackRowLayout.MoveRow. maxY
    /// starts at the current capacity's last row and grows to the lowest item. Equipment items stay
    /// in place and are stored in EquipmentPending so the next Refresh does not treat them as
    /// contents.
    /// </summary>
    private static void Rebase(Player p, int baseline)
    {
        Inventory inv = p.GetInventory();
        State s = Track(p);
        if (baseline == s.BaseHeight) return;
        HashSet<ItemDrop.ItemData> borrowed = new HashSet<ItemDrop.ItemData>();
        int maxY = BackpackCapacity.Height(inv.GetWidth(), s.BaseHeight, s.Extra, -1) - 1;
        foreach (ItemDrop.ItemData item in inv.GetAllItems())
        {
            if (s.EquipmentPending != null ? s.EquipmentPending.Contains(item) : EquipmentItem(p, item)) borrowed.Add(item);
            else maxY = Mathf.Max(maxY, ItemPosition(item).y);
        }
        foreach (ItemDrop.ItemData item in inv.GetAllItems())
            if (!borrowed.Contains(item)) { Vector2Int pos = ItemPosition(item); SetPosition(item, pos.x, BackpackRowLayout.MoveRow(pos.y, s.BaseHeight, baseline, maxY)); }
        s.EquipmentPending = borrowed;
        s.BaseHeight = baseline;
    }
    /// <summary>
    /// Prefix on the provider's talent resize, where __0 is the player and __1 the new talent row
    /// count. Refresh runs first so the snapshot matches the current layout; an unchanged count
    /// leaves __state null and records nothing.
    /// </summary>
    private static void BeforeTalentRows(Player __0, int __1, out TalentChange __state)
    {
        __state = null;
        if (EquipmentSlotsBridge.Present || !__0 || !PathOfValheimanBridge.Owns(__0.GetInventory()) || !Active(__0.GetInventory(), out State s) || s.ProviderPending || s.ProviderChanging) return;
        Refresh(__0);
        if (__1 == PathOfValheimanBridge.TalentRows(__0)) return;
        TalentChange change = new TalentChange { State = s };
        foreach (ItemDrop.ItemData item in __0.GetInventory().GetAllItems())
        {
            if (EquipmentItem(__0, item)) change.Equipment.Add(item);
            else change.Contents.Add(item, ItemPosition(item));
        }
        s.ProviderChanging = true;
        __state = change;
    }
    /// <summary>
    /// Always clears ProviderChanging and passes any exception on. On success it puts contents that
    /// are still present back at their snapshot positions and shifts the baseline by the talent
    /// change; for example, BaseHeight 6 with talents 1→3 gives 8.
    /// </summary>
    private static System.Exception FinishTalentRows(Player __0, TalentChange __state, System.Exception __exception)
    {
        if (__state == null) return __exception;
        State s = __state.State;
        s.ProviderChanging = false;
        if (__exception != null) return __exception;
        foreach (KeyValuePair<ItemDrop.ItemData, Vector2Int> content in __state.Contents)
            if (__0.GetInventory().ContainsItem(content.Key)) SetPosition(content.Key, content.Value.x, content.Value.y);
        s.EquipmentPending = __state.Equipment;
        int rows = PathOfValheimanBridge.TalentRows(__0);
        Rebase(__0, Mathf.Max(1, s.BaseHeight + rows - s.TalentRows));
        s.TalentRows = rows;
        s.ProviderVisible = PathOfValheimanBridge.Visible(__0);
        Refresh(__0);
        return null;
    }
    private static void FinishPlayerRows() => protectedEquipmentRows = -1;
    /// <summary>
    /// Runs after the other load steps. A saved height in range wins; otherwise a provider-owned
    /// inventory starts from the provider's visible rows. With ProviderPending set, the Refresh
    /// call below returns early until AfterPlayerRows.
    /// </summary>
    private static void AfterPlayerLoad(Player __instance)
    {
        LegacyMigration.PlayerData(__instance.m_customData);
        PackItems.DecorateInventory(__instance.GetInventory());
        PackEquipment.Load(__instance);
        State s = Track(__instance);
        s.Loading = false;
        if (__instance.m_customData.TryGetValue(HeightKey, out string saved) && int.TryParse(saved, out int height) && height >= 1 && height <= 32) s.BaseHeight = height;
        else if (!EquipmentSlotsBridge.Present && PathOfValheimanBridge.Owns(__instance.GetInventory())) s.BaseHeight = PathOfValheimanBridge.Visible(__instance);
        s.TalentRows = PathOfValheimanBridge.TalentRows(__instance);
        s.ProviderPending = !EquipmentSlotsBridge.Present && PathOfValheimanBridge.Owns(__instance.GetInventory());
        Refresh(__instance);
    }
    private static void BeforePlayerSave(Player __instance)
    {
        PackEquipment.Save(__instance);
        State s = Track(__instance);
        // While the provider has not yet applied rows, the keys keep the values they had at load.
        if (s.ProviderPending) return;
        __instance.m_customData[HeightKey] = s.BaseHeight.ToString();
        __instance.m_customData[VisibleKey] = VisibleRows(__instance).ToString();
    }
    /// <summary>
    /// Refreshes the local living player at most every 0.25 s of real time.
    /// </summary>
    internal static void Tick()
    {
        Player p = Player.m_localPlayer;
        if (p && !p.IsDead() && Time.realtimeSinceStartup >= nextRefresh)
        {
            nextRefresh = Time.realtimeSinceStartup + .25f;
            Refresh(p);
            GraveLoadout.Drain(p);
        }
    }
    private static float nextRefresh;
    /// <summary>
    /// Central resize. It skips work while a flag is set, turns any bridge count change into a
    /// baseline shift, then computes the height from BaseHeight, Extra and the lowest non-equipment
    /// item and applies it through the bridge that owns the rows, or directly.
    /// </summary>
    private static void Refresh(Player p)
    {
        Inventory inv = p.GetInventory();
        State s = Track(p);
        if (s.Loading || s.ProviderPending || s.ProviderChanging) return;
        s.Extra = Plugin.InventoryBenefits.Value ? PackEquipment.Extra(p) : 0;
        bool equipmentOwnsRows = EquipmentSlotsBridge.Present;
        bool providerOwnsRows = !EquipmentSlotsBridge.Present && PathOfValheimanBridge.Owns(inv);
        if (equipmentOwnsRows)
        {
            int extra = EquipmentSlotsBridge.ExtraRows;
            // For example, BaseHeight 7 with EquipmentExtra 2 and ExtraRows now 3 rebases to 8.
            if (extra != s.EquipmentExtra) { Rebase(p, Mathf.Max(1, s.BaseHeight + extra - s.EquipmentExtra)); s.EquipmentExtra = extra; }
        }
        else if (providerOwnsRows)
        {
            int providerRows = PathOfValheimanBridge.Visible(p);
            // ProviderVisible of 0 means no count has been recorded yet, so the first pass only
            // records it.
            if (s.ProviderVisible > 0 && providerRows != s.ProviderVisible) Rebase(p, Mathf.Max(1, s.BaseHeight + providerRows - s.ProviderVisible));
            s.TalentRows = PathOfValheimanBridge.TalentRows(p);
        }
        else if (PathOfValheimanBridge.Present && s.TalentRows != PathOfValheimanBridge.TalentRows(p))
        {
            int rows = PathOfValheimanBridge.TalentRows(p);
            Rebase(p, Mathf.Max(1, s.BaseHeight + rows - s.TalentRows));
            s.TalentRows = rows;
        }
        else if (s.AppliedHeight > 0 && inv.GetHeight() != s.AppliedHeight)
        {
            int rows = Mathf.Max(1, inv.GetHeight());
            p.AddUniqueKeyValue("invrows", rows.ToString());
            Rebase(p, rows);
        }

        HashSet<ItemDrop.ItemData> pending = s.EquipmentPending;
        int maxOccupied = -1;
        foreach (ItemDrop.ItemData item in inv.GetAllItems()) if (pending != null ? !pending.Contains(item) : !EquipmentItem(p, item)) maxOccupied = Mathf.Max(maxOccupied, ItemPosition(item).y);
        int dynamicBottom = BackpackCapacity.Height(inv.GetWidth(), s.BaseHeight, s.Extra, maxOccupied);
        if (equipmentOwnsRows)
        {
            // Slot items are moved by how much the bridge's visible rows change, so they stay in
            // their slots after the resize.
            int oldVisible = EquipmentSlotsBridge.VisibleRows;
            var protectedItems = new List<ItemDrop.ItemData>();
            foreach (ItemDrop.ItemData item in inv.GetAllItems()) if (pending != null ? pending.Contains(item) : EquipmentSlotsBridge.ItemInSlot(item)) protectedItems.Add(item);
            resizing = true;
            // resizing keeps the resize hooks out of this nested call. The bridge adds ExtraRows
            // back, so they are subtracted here.
            try { EquipmentSlotsBridge.LoadResize.Invoke(null, new object[] { Mathf.Max(1, dynamicBottom - EquipmentSlotsBridge.ExtraRows) }); }
            finally { resizing = false; }
            int delta = EquipmentSlotsBridge.VisibleRows - oldVisible;
            foreach (ItemDrop.ItemData item in protectedItems) { Vector2Int slot = ItemPosition(item); SetPosition(item, slot.x, slot.y + delta); }
            dynamicBottom = EquipmentSlotsBridge.FullHeight;
        }
        else if (providerOwnsRows)
        {
            // After a Rebase, the provider's resize must not move contents, so their positions are
            // captured and restored around it.
            Dictionary<ItemDrop.ItemData, Vector2Int> contents = null;
            if (pending != null)
            {
                contents = new Dictionary<ItemDrop.ItemData, Vector2Int>();
                foreach (ItemDrop.ItemData item in inv.GetAllItems()) if (!pending.Contains(item)) contents.Add(item, ItemPosition(item));
            }
            PathOfValheimanBridge.Resize(p, dynamicBottom);
            if (contents != null)
                foreach (KeyValuePair<ItemDrop.ItemData, Vector2Int> content in contents)
                    if (inv.ContainsItem(content.Key)) SetPosition(content.Key, content.Value.x, content.Value.y);
            s.ProviderVisible = PathOfValheimanBridge.Visible(p);
            dynamicBottom = inv.GetHeight();
        }
        // Writes the raw field so the SetHeight hook is not triggered.
        if (inv.GetHeight() != dynamicBottom) Height.SetValue(inv, dynamicBottom);
        s.AppliedHeight = dynamicBottom;
        s.EquipmentPending = null;
    }

    /// <summary>
    /// True only for an item in a tracked, loaded inventory that sits at or below BaseHeight in an
    /// unlocked cell.
    /// </summary>
    internal static bool ContainsInBackpack(Player player, ItemDrop.ItemData item)
    {
        if (!player || item == null) return false;
        Inventory inventory = player.GetInventory();
        if (!inventory.ContainsItem(item) || !Active(inventory, out State state)) return false;
        Vector2Int position = ItemPosition(item);
        return position.y >= state.BaseHeight && Valid(inventory, state, position.x, position.y);
    }

    /// <summary>
    /// Tracked and not loading. Every hook that checks this leaves other inventories to the game.
    /// </summary>
    private static bool Active(Inventory inv, out State s) => states.TryGetValue(inv, out s) && !s.Loading;
    private static bool Valid(Inventory inv, State s, int x, int y) => BackpackCapacity.Unlocked(x, y, inv.GetWidth(), s.BaseHeight, s.Extra);
    /// <summary>
    /// Counts empty unlocked cells over the whole current height.
    /// </summary>
    private static int Free(Inventory inv, State s)
    {
        int n = 0;
        for (int y = 0; y < inv.GetHeight(); y++) for (int x = 0; x < inv.GetWidth(); x++) if (Valid(inv, s, x, y) && inv.GetItemAt(x, y) == null) n++;
        return n;
    }
    /// <summary>
    /// Null means untracked, which makes the prefix fall back to the original. Otherwise it scans
    /// rows top-down or bottom-up, left to right, and returns (-1, -1) when no unlocked cell is
    /// empty.
    /// </summary>
    private static object FindSlot(Inventory inv, bool topFirst)
    {
        if (!Active(inv, out State s)) return null;
        for (int r = 0; r < inv.GetHeight(); r++)
        {
            int y = topFirst ? r : inv.GetHeight() - 1 - r;
            for (int x = 0; x < inv.GetWidth(); x++)
                if (Valid(inv, s, x, y) && inv.GetItemAt(x, y) == null) return System.Activator.CreateInstance(GridPosType, x, y);
        }
        return System.Activator.CreateInstance(GridPosType, -1, -1);
    }
    /// <summary>
    /// The emitted prefix calls FindSlot. On null it returns true to run the original; otherwise it
    /// unboxes the slot into __result and returns false.
    /// </summary>
    private static System.Reflection.MethodInfo FindPrefix(System.Reflection.MethodBase original)
    {
        if (GridPosType == null) throw new System.TypeLoadException("Game Vector2i type missing");
        var dynamic = new System.Reflection.Emit.DynamicMethod("OctoPack_FindEmptySlot", typeof(bool), new[] { typeof(Inventory), typeof(bool), GridPosType.MakeByRefType() }, typeof(BackpackInventory), true);
        dynamic.DefineParameter(1, 0, "__instance"); dynamic.DefineParameter(2, 0, "topFirst"); dynamic.DefineParameter(3, 0, "__result");
        var il = dynamic.GetILGenerator(); var local = il.DeclareLocal(typeof(object)); var fallback = il.DefineLabel();
        il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0); il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); il.Emit(System.Reflection.Emit.OpCodes.Call, typeof(BackpackInventory).GetMethod(nameof(FindSlot), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)); il.Emit(System.Reflection.Emit.OpCodes.Stloc, local);
        il.Emit(System.Reflection.Emit.OpCodes.Ldloc, local); il.Emit(System.Reflection.Emit.OpCodes.Brfalse, fallback);
        il.Emit(System.Reflection.Emit.OpCodes.Ldarg_2); il.Emit(System.Reflection.Emit.OpCodes.Ldloc, local); il.Emit(System.Reflection.Emit.OpCodes.Unbox_Any, GridPosType); il.Emit(System.Reflection.Emit.OpCodes.Stobj, GridPosType);
        il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_0); il.Emit(System.Reflection.Emit.OpCodes.Ret); il.MarkLabel(fallback); il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_1); il.Emit(System.Reflection.Emit.OpCodes.Ret);
        return dynamic;
    }
    /// <summary>
    /// The emitted postfix loads __result's address first for the final store, boxes the current
    /// result, passes it to CheckFoundSlot and stores the returned slot back.
    /// </summary>
    private static System.Reflection.MethodInfo FindAfter(System.Reflection.MethodBase original)
    {
        var dynamic = new System.Reflection.Emit.DynamicMethod("OctoPack_CheckEmptySlot", typeof(void), new[] { typeof(Inventory), typeof(bool), GridPosType.MakeByRefType() }, typeof(BackpackInventory), true);
        dynamic.DefineParameter(1, 0, "__instance"); dynamic.DefineParameter(2, 0, "topFirst"); dynamic.DefineParameter(3, 0, "__result");
        var il = dynamic.GetILGenerator();
        il.Emit(System.Reflection.Emit.OpCodes.Ldarg_2); il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0); il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); il.Emit(System.Reflection.Emit.OpCodes.Ldarg_2); il.Emit(System.Reflection.Emit.OpCodes.Ldobj, GridPosType); il.Emit(System.Reflection.Emit.OpCodes.Box, GridPosType);
        il.Emit(System.Reflection.Emit.OpCodes.Call, typeof(BackpackInventory).GetMethod(nameof(CheckFoundSlot), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));
        il.Emit(System.Reflection.Emit.OpCodes.Unbox_Any, GridPosType); il.Emit(System.Reflection.Emit.OpCodes.Stobj, GridPosType); il.Emit(System.Reflection.Emit.OpCodes.Ret);
        return dynamic;
    }
    /// <summary>
    /// Only in the provider-owned case. A result in a locked cell that is not an equipment cell is
    /// replaced by this file's own scan.
    /// </summary>
    private static object CheckFoundSlot(Inventory inv, bool topFirst, object result)
    {
        if (EquipmentSlotsBridge.Present || !Active(inv, out State s) || !PathOfValheimanBridge.Owns(inv)) return result;
        Vector2Int pos = Pos(result);
        return Valid(inv, s, pos.x, pos.y) || EquipmentCell(pos.x, pos.y) ? result : FindSlot(inv, topFirst);
    }
    /// <summary>
    /// Raises the provider's count by each empty locked cell between BaseHeight and the provider's
    /// visible rows, and only for the local player's inventory.
    /// </summary>
    private static void ProviderUsedAfter(Inventory __0, ref int __result)
    {
        if (EquipmentSlotsBridge.Present || !Active(__0, out State s) || s.ProviderPending || s.ProviderChanging || !PathOfValheimanBridge.Owns(__0)) return;
        Player player = Player.m_localPlayer;
        if (!player || player.GetInventory() != __0) return;
        for (int y = s.BaseHeight; y < PathOfValheimanBridge.Visible(player); y++)
            for (int x = 0; x < __0.GetWidth(); x++)
                if (!Valid(__0, s, x, y) && __0.GetItemAt(x, y) == null) __result++;
    }
    /// <summary>
    /// Replaces the count with GraveLoadout's preview based on free unlocked cells, plus empty
    /// quick slots with the equipment bridge.
    /// </summary>
    private static void EmptySlotsAfter(Inventory __instance, ref int __result)
    {
        if (!Active(__instance, out State s)) return;
        __result = GraveLoadout.PreviewEmptySlots(__instance, s.BaseHeight, Free(__instance, s)) + (EquipmentSlotsBridge.Present ? EquipmentSlotsBridge.EmptyQuickSlots : 0);
    }
    /// <summary>
    /// Capacity is free stack space plus free unlocked cells times max stack. For example, 10 + 2 ×
    /// 50 = 110; a stack of 0 or less checks the item's own stack.
    /// </summary>
    private static bool CanAdd(Inventory __instance, ItemDrop.ItemData item, int stack, ref bool __result)
    {
        if (Player.m_localPlayer && __instance == Player.m_localPlayer.GetInventory() && PackItems.InPlace(item, Player.m_localPlayer)) { __result = true; return false; }
        if (EquipmentSlotsBridge.Present || !Active(__instance, out State s)) return true;
        int capacity = __instance.FindFreeStackSpace(item.m_shared.m_name, item.m_worldLevel) + Free(__instance, s) * item.m_shared.m_maxStackSize;
        __result = capacity >= (stack > 0 ? stack : item.m_stack); return false;
    }
    /// <summary>
    /// The equipment-bridge counterpart runs as a postfix and also counts bridge slots that are
    /// compatible with the item.
    /// </summary>
    private static void CanAddAfter(Inventory __instance, ItemDrop.ItemData item, int stack, ref bool __result)
    {
        if (Player.m_localPlayer && __instance == Player.m_localPlayer.GetInventory() && PackItems.InPlace(item, Player.m_localPlayer)) { __result = true; return; }
        if (!EquipmentSlotsBridge.Present || !Active(__instance, out State s)) return;
        int capacity = __instance.FindFreeStackSpace(item.m_shared.m_name, item.m_worldLevel) + (Free(__instance, s) + EquipmentSlotsBridge.CompatibleEmptySlots(item)) * item.m_shared.m_maxStackSize;
        __result = capacity >= (stack > 0 ? stack : item.m_stack);
    }
    /// <summary>
    /// Asks whichever bridge is present whether the cell belongs to it.
    /// </summary>
    private static bool EquipmentCell(int x, int y)
    {
        var pos = System.Activator.CreateInstance(GridPosType, x, y);
        if (!EquipmentSlotsBridge.Present) return PathOfValheimanBridge.IsCell(Player.m_localPlayer, pos);
        return EquipmentSlotsBridge.PositionIsSlot(pos);
    }
    /// <summary>
    /// Rejects an add to a locked non-equipment cell unless the caller skips position checks.
    /// </summary>
    private static bool AddAt(Inventory __instance, int x, int y, bool skipValidPositionCheck, ref bool __result)
    {
        if (!Active(__instance, out State s) || skipValidPositionCheck || Valid(__instance, s, x, y) || EquipmentCell(x, y)) return true;
        __result = false; return false;
    }
    private static bool AddPos(Inventory __instance, object pos, ref bool __result)
    {
        if (!Active(__instance, out State s) || (Valid(__instance, s, Pos(pos).x, Pos(pos).y) || EquipmentCell(Pos(pos).x, Pos(pos).y))) return true;
        __result = false; return false;
    }
    private static void Carry(Player __instance, ref float __result)
    {
        if (Plugin.InventoryBenefits.Value && __instance == Player.m_localPlayer) __result += PackEquipment.Carry(__instance) + GraveLoadout.PreviewCarry(__instance);
    }
    /// <summary>
    /// Grows the raw height so the lowest loaded item is inside the grid. It runs for every
    /// inventory load, whether or not the inventory is tracked.
    /// </summary>
    private static void LoadedInventory(Inventory __instance)
    {
        PackItems.DecorateInventory(__instance);
        int bottom = -1;
        foreach (ItemDrop.ItemData item in __instance.GetAllItems()) bottom = Mathf.Max(bottom, ItemPosition(item).y);
        if (bottom >= __instance.GetHeight()) Height.SetValue(__instance, bottom + 1);
    }
    /// <summary>
    /// Blocks a click only when nothing is held (item null) and the cell is locked and not an
    /// equipment cell.
    /// </summary>
    private static bool Selected(InventoryGrid grid, ItemDrop.ItemData item, object pos)
    {
        Inventory inv = GridInventory.GetValue(grid) as Inventory;
        return inv == null || !Active(inv, out State s) || Valid(inv, s, Pos(pos).x, Pos(pos).y) || EquipmentCell(Pos(pos).x, Pos(pos).y) || item != null;
    }
    /// <summary>
    /// Resizes the panel to BaseHeight after every inventory update.
    /// </summary>
    private static void PanelSize(InventoryGui __instance, Player player)
    {
        if (player) AccessTools.Method(typeof(InventoryGui), "SetInventorySize", new[] { typeof(int) }).Invoke(__instance, new object[] { BaseRows(player) });
    }
    /// <summary>
    /// When the GUI is hidden, only the drag state is hidden; otherwise the layout steps run in
    /// this order.
    /// </summary>
    private static void AfterGuiUpdate(InventoryGui __instance)
    {
        if (!InventoryGui.IsVisible()) { BackpackDrag.Hide(); return; }
        PlayerInventoryBackground.AfterProviderLayout(__instance);
        PackSlot.Draw(__instance);
        BackpackChestLayout.Apply(__instance);
        BackpackDrag.RefreshPinned();
    }
    internal static void RefreshNow(Player p) => Refresh(p);
    internal static int BaseRows(Player p) => Track(p).BaseHeight;
    /// <summary>
    /// Returns 0 when there is no player.
    /// </summary>
    internal static int VisibleRows(Player p) => p ? EquipmentSlotsBridge.Present ? EquipmentSlotsBridge.VisibleRows : PathOfValheimanBridge.Visible(p) : 0;
    internal static bool EquipmentItem(Player p, ItemDrop.ItemData item) => EquipmentSlotsBridge.Present ? EquipmentSlotsBridge.ItemInSlot(item) : PathOfValheimanBridge.IsCell(p, ItemPos.GetValue(item));
    /// <summary>
    /// True when any non-equipment item sits at or below the baseline.
    /// </summary>
    internal static bool HasContents(Player p)
    {
        int baseline = Track(p).BaseHeight;
        foreach (ItemDrop.ItemData item in p.GetInventory().GetAllItems()) if (ItemPosition(item).y >= baseline && !EquipmentItem(p, item)) return true;
        return false;
    }
    /// <summary>
    /// Hides locked empty cells, marks only unlocked cells as drop targets, and sets tooltips on
    /// empty backpack cells and on locked cells that still hold an item.
    /// </summary>
    private static void Grid(InventoryGrid __instance)
    {
        if (!InventoryGui.IsVisible()) return;
        Inventory inv = GridInventory.GetValue(__instance) as Inventory;
        if (inv == null || !Active(inv, out State s) || !(Elements.GetValue(__instance) is System.Collections.IEnumerable elements)) return;
        Player player = Player.m_localPlayer;
        if (!player || player.GetInventory() != inv) return;
        int visibleRows = VisibleRows(player);
        BackpackPanel.Draw(__instance, elements, inv, s.BaseHeight, visibleRows, s.Extra);
        foreach (object el in elements)
        {
            System.Type et = el.GetType(); Vector2Int pos = Pos(et.GetProperty("Position").GetValue(el, null));
            GameObject go = (el as Component)?.gameObject;
            // Normal rows above the baseline are always shown.
            if (pos.y < s.BaseHeight) { if (go) go.SetActive(true); continue; }
            // With no row owner every backpack row is handled; with an owner, only rows above its
            // visible count.
            if (!EquipmentSlotsBridge.Present && !PathOfValheimanBridge.Owns(inv) || pos.y < visibleRows)
            {
                bool usable = Valid(inv, s, pos.x, pos.y);
                // Locked cells that still hold an item stay visible so the item can be taken out.
                bool occupied = inv.GetItemAt(pos.x, pos.y) != null; if (go) go.SetActive(usable || occupied);
                object button = AccessTools.Field(et, "m_button").GetValue(el); button.GetType().GetProperty("targetGraphic").GetValue(button, null);
                // Only unlocked cells accept drops.
                AccessTools.Field(et, "m_canBeDroppedOn").SetValue(el, usable);
                object tip = AccessTools.Field(et, "m_tooltip").GetValue(el);
                if (tip != null && (!occupied || !usable))
                {
                    AccessTools.Field(tip.GetType(), "m_topic")?.SetValue(tip, "Backpack");
                    AccessTools.Field(tip.GetType(), "m_text")?.SetValue(tip, usable ? "Backpack slot — 4 base; first upgrade +2, later upgrades +3" : occupied ? "Recovery slot — remove this item to close the disabled slot" : "Locked backpack slot");
                }
            }
        }
    }
}
