/*
 * Lets an armor stand hold one backpack item, kept as a Base64 one-slot inventory snapshot in the
 * stand's networked ZDO string, and packs a backpack's contents into its custom data. Harmony
 * prefixes on the stand's switch turn Shift+Use, or using a pack item on it, into a queued
 * request. The request waits in Update until this client owns the ZDO, then hangs the pack or
 * drops it as a world item. Update also rereads the ZDO every half second and mounts a visual on
 * the stand's Spine1 bone. PackCargo checks grid sizes and unique cells on load, and Capture, Plan
 * and Restore move attached rows and accessories between the player's inventory and the pack.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;
using UnityEngine.UI;

namespace OctoPack {
internal sealed class PackArmorStand : MonoBehaviour {
    internal const string Key = "OctoPack.StandPack.v1";
    /// <summary>
    /// Private stand fields read by reflection: its network view and its equipment display, looked
    /// up once into static fields.
    /// </summary>
    static readonly FieldInfo ViewField = AccessTools.Field(typeof(ArmorStand), "m_nview");
    static readonly FieldInfo VisField = AccessTools.Field(typeof(ArmorStand), "m_visEquipment");
    /// <summary>
    /// Reflected InvokeRPC(string, object[]), called with the RPC name and an empty parameter array
    /// to ask the current owner for the ZDO.
    /// </summary>
    static readonly MethodInfo RequestOwn = AccessTools.Method(typeof(ZNetView), "InvokeRPC", new Type[] { typeof(string), typeof(object[]) });
    ArmorStand stand; ZNetView view; PortablePackVisual visual; Transform anchor, spine;
    VisEquipment vis; BackpackPlacement placement; ItemDrop.ItemData item, pendingItem;
    /// <summary>
    /// pending, pendingItem, removing and until describe the single queued request; next throttles
    /// ZDO reads; encoded is the last string read or written, so unchanged data is not decoded
    /// again; commit holds the Save delegate.
    /// </summary>
    Player pending; bool removing; float next, until; string encoded; Action commit;

    /// <summary>
    /// Lifecycle patches: Awake attaches this component, and OnDestroyed drops any held pack before
    /// the stand goes away.
    /// </summary>
    internal static void InstallData(Harmony harmony) {
        harmony.Patch(AccessTools.Method(typeof(ArmorStand), "Awake"), postfix: new HarmonyMethod(typeof(PackArmorStand), "Ensure"));
        harmony.Patch(AccessTools.Method(typeof(ArmorStand), "OnDestroyed"), prefix: new HarmonyMethod(typeof(PackArmorStand), "BeforeDestroyed"));
    }

    /// <summary>
    /// Patches on Switch; For filters them to switches under an ArmorStand, and every other switch
    /// falls through to the original code.
    /// </summary>
    internal static void Install(Harmony harmony) {
        harmony.Patch(AccessTools.Method(typeof(Switch), "Interact"), prefix: new HarmonyMethod(typeof(PackArmorStand), "Interact"));
        harmony.Patch(AccessTools.Method(typeof(Switch), "UseItem"), prefix: new HarmonyMethod(typeof(PackArmorStand), "UseItem"));
        harmony.Patch(AccessTools.Method(typeof(Switch), "GetHoverText"), postfix: new HarmonyMethod(typeof(PackArmorStand), "Hover"));
    }

    /// <summary>
    /// Also called lazily from For, so it reuses an existing component and only refreshes the stand
    /// and view references, leaving one component per stand.
    /// </summary>
    internal static void Ensure(ArmorStand __instance) {
        if (!__instance) return;
        var h = __instance.GetComponent<PackArmorStand>();
        if (!h) h = __instance.gameObject.AddComponent<PackArmorStand>();
        h.stand = __instance;
        h.view = ViewField.GetValue(__instance) as ZNetView;
        // Save is wrapped in a delegate once, and that same instance is passed to every Bind call.
        if (h.commit == null) h.commit = h.Save;
    }
    static PackArmorStand For(Switch trigger) {
        var stand = trigger ? trigger.GetComponentInParent<ArmorStand>() : null;
        if (!stand) return null;
        Ensure(stand);
        return stand.GetComponent<PackArmorStand>();
    }
    static bool Shift { get { return Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift); } }
    /// <summary>
    /// Harmony prefix: returning true runs the original Interact, false skips it. Only a non-held
    /// Shift press by the local player is taken, and only when the stand has a pack to remove or
    /// the player wears one to hang.
    /// </summary>
    static bool Interact(Switch __instance, Humanoid __0, bool __1, ref bool __result) {
        if (__1 || !Shift) return true;
        var p = __0 as Player;
        if (!p || p != Player.m_localPlayer) return true;
        var h = For(__instance);
        if (!h || (!h.HasItem && PackEquipment.Item(p) == null)) return true;
        // The stand's state picks the action: a stored pack is removed, otherwise the worn pack is
        // hung.
        __result = h.Queue(p, null, h.HasItem); return false;
    }
    /// <summary>
    /// Using any backpack item on the stand queues hanging that specific item; other items keep the
    /// normal behavior.
    /// </summary>
    static bool UseItem(Switch __instance, Humanoid __0, ItemDrop.ItemData __1, ref bool __result) {
        if (!PackItems.Is(__1)) return true;
        var p = __0 as Player;
        if (!p || p != Player.m_localPlayer) return true;
        var h = For(__instance); if (!h) return true;
        __result = h.Queue(p, __1, false); return false;
    }
    /// <summary>
    /// Postfix that appends a Shift hint, then localizes the whole string so the $KEY_Use token is
    /// resolved.
    /// </summary>
    static void Hover(Switch __instance, ref string __result) {
        var h = For(__instance); var p = Player.m_localPlayer;
        if (!h || !p) return;
        if (h.HasItem) __result += "\n[<color=yellow>Shift + $KEY_Use</color>] Remove backpack";
        else if (PackEquipment.Item(p) != null) __result += "\n[<color=yellow>Shift + $KEY_Use</color>] Hang backpack (contents stay inside)";
        __result = Localization.instance != null ? Localization.instance.Localize(__result) : __result;
    }
    /// <summary>
    /// A stand holds a pack exactly when its ZDO string is non-empty; Read and Drop treat the empty
    /// string the same way.
    /// </summary>
    bool HasItem { get { return view && view.GetZDO() != null && !string.IsNullOrEmpty(view.GetZDO().GetString(Key, "")); } }
    /// <summary>
    /// Returns true on every path. It refuses without access to the area, and it refuses hanging
    /// onto a stand that already holds a pack. Otherwise it records the request with a five-second
    /// deadline.
    /// </summary>
    bool Queue(Player player, ItemDrop.ItemData selected, bool remove) {
        if (!view || view.GetZDO() == null || !PrivateArea.CheckAccess(stand.transform.position, 0f, true, false)) return true;
        if (!remove && HasItem) { Message(player, "This armor stand already holds a backpack."); return true; }
        // One request per stand at a time; a press while another waits is ignored.
        if (pending) return true;
        pending = player; pendingItem = selected; removing = remove; until = Time.realtimeSinceStartup + 5f;
        // A non-owner asks for the ZDO, and Process then waits in Update until IsOwner turns true
        // or the deadline passes.
        if (!view.IsOwner()) RequestOwn.Invoke(view, new object[] { "RPC_RequestOwn", Array.Empty<object>() });
        // An owner finishes here at once without waiting for the next frame.
        Process(); return true;
    }
    void Process() {
        if (!pending) return;
        // 16 is 4 squared, so the player must stay within 4 units; a timeout, a lost stand or a
        // dead player also drops the request.
        if (Time.realtimeSinceStartup > until || !stand || pending.IsDead() || (pending.transform.position - stand.transform.position).sqrMagnitude > 16f) {
            pending = null; pendingItem = null; return;
        }
        // Keeps the request, without clearing it, until ownership arrives.
        if (!view || !view.IsOwner()) return;
        // The request is cleared before the transfer, so an exception or refusal below never
        // repeats it on the next frame.
        var p = pending; var selected = pendingItem; pending = null; pendingItem = null;
        // Access is checked again because time may have passed since Queue checked it.
        if (!PrivateArea.CheckAccess(stand.transform.position, 0f, true, false)) return;
        try {
            if (removing) Drop();
            else if (HasItem) return;
            else if (selected == null || selected == PackEquipment.Item(p)) {
                if (PackEquipment.StoreOnStand(p, Store)) Message(p, "Backpack hung on armor stand.");
            } else if (p.GetInventory().ContainsItem(selected) && PackItems.Is(selected)) {
                if (Store(selected)) p.GetInventory().RemoveItem(selected);
            }
        } catch (Exception ex) { BackpackPlugin.Instance?.Report(new InvalidOperationException("Armor-stand backpack transfer stopped; original source retained.", ex)); }
    }
    /// <summary>
    /// Writes only when this client owns the ZDO and the stand is empty. The clone is encoded and
    /// decoded again before anything is written, so data Decode would reject throws here and leaves
    /// the ZDO untouched. The decoded copy becomes item, and encoded is set so the next Read skips
    /// it.
    /// </summary>
    bool Store(ItemDrop.ItemData source) {
        if (!view || !view.IsOwner() || view.GetZDO() == null || HasItem || source == null || !PackItems.Is(source)) return false;
        var copy = source.Clone(); DroppedPackPhysics.Stamp(copy); string data = Encode(copy); var decoded = Decode(data);
        view.GetZDO().Set(Key, data); item = decoded; encoded = data; return true;
    }
    /// <summary>
    /// Serializes the pack as the only item of a 1x1 inventory. The copy gets its own custom-data
    /// dictionary, cell (0,0) and unequipped state, so it fits that grid.
    /// </summary>
    static string Encode(ItemDrop.ItemData source) {
        var copy = source.Clone(); copy.m_customData = new Dictionary<string, string>(source.m_customData);
        copy.m_gridPos = new Vector2i(0, 0); copy.m_equipped = false;
        var inv = new Inventory("OctoPack armor stand", null, 1, 1); inv.GetAllItems().Add(copy);
        var package = new ZPackage(); inv.Save(package); return package.GetBase64();
    }
    /// <summary>
    /// Inverse of Encode, loading inside a PortablePacks.Permit scope. Anything other than exactly
    /// one backpack item throws, and decoration is skipped in batch mode.
    /// </summary>
    static ItemDrop.ItemData Decode(string data) {
        var inv = new Inventory("OctoPack armor stand", null, 1, 1);
        using (PortablePacks.Permit()) inv.Load(new ZPackage(data), false);
        var items = inv.GetAllItems();
        if (items.Count != 1 || !PackItems.Is(items[0])) throw new InvalidOperationException("Invalid armor-stand backpack snapshot; serialized data retained.");
        if (!Application.isBatchMode) PackItems.Decorate(items[0]);
        return items[0];
    }
    /// <summary>
    /// Decodes only when the string differs from encoded. Empty data clears item and destroys the
    /// visual. If Decode throws, encoded stays as it was, so the same string is tried again on the
    /// next call.
    /// </summary>
    void Read(string data) {
        if (encoded == data) return;
        if (string.IsNullOrEmpty(data)) {
            encoded = data; item = null; if (visual) Destroy(visual); visual = null; return;
        }
        item = Decode(data); encoded = data;
    }
    /// <summary>
    /// Commit callback given to the owner's visual: re-encodes item and republishes it. An empty
    /// stand or a non-owner writes nothing.
    /// </summary>
    void Save() {
        if (item == null || !view || !view.IsOwner() || view.GetZDO() == null) return;
        encoded = Encode(item); view.GetZDO().Set(Key, encoded);
    }
    /// <summary>
    /// Owner only. The visual is flushed and the ZDO reread first, so the drop carries the latest
    /// data. The ZDO is cleared only after the spawn succeeds, and if clearing fails the spawned
    /// drop is destroyed before rethrowing, so the pack is not left both on the stand and in the
    /// world.
    /// </summary>
    void Drop() {
        if (!view || !view.IsOwner() || view.GetZDO() == null) return;
        if (visual) PortablePacks.Flush(visual.Root);
        Read(view.GetZDO().GetString(Key, ""));
        if (item == null) return;
        // Spawns 0.8 units in front of the stand and 0.15 up, turned to the stand's yaw only.
        var drop = PortablePacks.Spawn(item, stand.transform.position + stand.transform.forward * 0.8f + Vector3.up * 0.15f, Quaternion.Euler(0f, stand.transform.eulerAngles.y, 0f), null, Vector3.zero);
        if (!drop) throw new InvalidOperationException("Backpack item could not be spawned; stand snapshot retained.");
        try { view.GetZDO().Set(Key, ""); } catch { if (ZNetScene.instance) ZNetScene.instance.Destroy(drop.gameObject); throw; }
        item = null; encoded = ""; drop.m_autoPickup = false;
        // Visual cleanup errors are only reported; the transfer has already happened and is not
        // undone.
        try {
            if (!Application.isBatchMode) DroppedPack.Ensure(drop);
            if (visual) Destroy(visual);
            visual = null;
        } catch (Exception ex) { BackpackPlugin.Instance?.Report(ex); }
    }
    /// <summary>
    /// Drops any held pack before the stand is destroyed; failures are reported and do not stop the
    /// destruction.
    /// </summary>
    static void BeforeDestroyed(ArmorStand __instance) {
        var h = __instance ? __instance.GetComponent<PackArmorStand>() : null;
        if (!h) return;
        try { h.Drop(); } catch (Exception ex) { BackpackPlugin.Instance?.Report(ex); }
    }
    /// <summary>
    /// Skipped in batch mode. Process runs every frame to catch ownership arriving, while ZDO reads
    /// and visual binding run at most every 0.5 seconds.
    /// </summary>
    void Update() {
        if (Application.isBatchMode) return;
        Process();
        if (Time.realtimeSinceStartup < next) return;
        next = Time.realtimeSinceStartup + 0.5f;
        if (!view || view.GetZDO() == null) return;
        try {
            Read(view.GetZDO().GetString(Key, ""));
            if (item == null || !PortablePackVisual.Ready()) return;
            if (!vis) vis = VisField.GetValue(stand) as VisEquipment;
            if (!vis) return;
            // The Spine1 bone is searched once, including inactive children, and then cached.
            if (!spine) foreach (var tr in vis.GetComponentsInChildren<Transform>(true)) if (tr.name == "Spine1") { spine = tr; break; }
            if (!spine) return;
            // The anchor and BackpackPlacement are created together once; each tick reattaches the
            // anchor to the spine with the configured PackOffset.
            if (!anchor) { anchor = new GameObject("OctoPack_StandAttachment").transform; placement = gameObject.AddComponent<BackpackPlacement>(); }
            placement.Attach(anchor, spine, vis.transform, BackpackPlugin.Instance.PackOffset.Value, 1f);
            if (!visual) visual = gameObject.AddComponent<PortablePackVisual>();
            // Only the owner gets the commit callback, so only the owner writes the ZDO from the
            // visual.
            visual.Bind(item, anchor, Vector3.zero, Quaternion.identity, view.IsOwner() ? commit : null);
        } catch (Exception ex) { BackpackPlugin.Instance?.Report(ex); }
    }
    static void Message(Player player, string text) {
        player.Message(MessageHud.MessageType.Center, text, 0, null);
    }
    /// <summary>
    /// Destroys the visual, anchor and placement this component created.
    /// </summary>
    void OnDestroy() {
        if (visual) Destroy(visual);
        if (anchor) Destroy(anchor.gameObject);
        if (placement) Destroy(placement);
    }
}

/// <summary>
/// Key holds the Base64 contents inventory; the next three keys hold width, height and item count
/// as invariant-culture text; Home tags an item with its original "x:y" cell.
/// </summary>
internal static class PackCargo {
    internal const string Key = "OctoPack.Contents.v1", WidthKey = "OctoPack.ContentsWidth.v1", HeightKey = "OctoPack.ContentsHeight.v1", CountKey = "OctoPack.ContentsCount.v1", Home = "OctoPack.CargoHome.v1";
    internal static bool Loaded(ItemDrop.ItemData pack) { string data; return PackItems.Is(pack) && pack.m_customData.TryGetValue(Key, out data) && !string.IsNullOrEmpty(data); }
    internal static Inventory Open(ItemDrop.ItemData pack) {
        // A pack without stored data opens as an empty 8x4 inventory.
        if (!Loaded(pack)) return new Inventory("OctoPack contents", null, 8, 4);
        // Width must be 1–32, height 1–256 and count 1–65535. A count above width*height, such as
        // 33 for 8x4, throws before loading, and a loaded count that differs from the stored one
        // also throws.
        int w = Number(pack, WidthKey, 1, 32), h = Number(pack, HeightKey, 1, 256), count = Number(pack, CountKey, 1, 65535);
        if (count > w * h) throw new InvalidOperationException("Invalid stored backpack item count.");
        var inv = new Inventory("OctoPack contents", null, w, h);
        inv.Load(new ZPackage(pack.m_customData[Key]), false);
        if (inv.GetAllItems().Count != count) throw new InvalidOperationException("Some backpack items could not load. The original saved contents are retained.");
        Validate(inv);
        return inv;
    }
    /// <summary>
    /// Missing, unparsable or out-of-range values all throw.
    /// </summary>
    static int Number(ItemDrop.ItemData pack, string key, int min, int max) {
        string text; int value;
        if (!pack.m_customData.TryGetValue(key, out text) || !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) || value < min || value > max) throw new InvalidOperationException("Invalid stored backpack dimensions/count.");
        return value;
    }
    /// <summary>
    /// Cells are keyed y*width+x, so two items on one cell fail the HashSet add. Stacks below 1,
    /// cells outside the grid or above 255, and a pack that itself carries contents also throw.
    /// </summary>
    static void Validate(Inventory inv) {
        if (inv.GetWidth() < 1 || inv.GetWidth() > 32 || inv.GetHeight() < 1 || inv.GetHeight() > 256) throw new InvalidOperationException("Backpack inventory dimensions exceed the saved grid limits.");
        var occupied = new HashSet<int>();
        foreach (var it in inv.GetAllItems()) {
            int x = it.m_gridPos.x, y = it.m_gridPos.y;
            if (it.m_stack < 1 || x < 0 || x >= inv.GetWidth() || y < 0 || y >= inv.GetHeight() || x > 255 || y > 255 || !occupied.Add(y * inv.GetWidth() + x) || Loaded(it)) throw new InvalidOperationException("Backpack contents have invalid cells, stacks, or a nested loaded pack.");
        }
    }

    internal static void Store(ItemDrop.ItemData pack, Inventory inv) {
        Validate(inv);
        // An empty inventory removes the keys instead of saving them, so Loaded then reports
        // false.
        if (inv.GetAllItems().Count == 0) { Clear(pack); return; }
        var package = new ZPackage(); inv.Save(package); string data = package.GetBase64();
        pack.m_customData[WidthKey] = inv.GetWidth().ToString(CultureInfo.InvariantCulture);
        pack.m_customData[HeightKey] = inv.GetHeight().ToString(CultureInfo.InvariantCulture);
        pack.m_customData[CountKey] = inv.GetAllItems().Count.ToString(CultureInfo.InvariantCulture);
        pack.m_customData[Key] = data;
    }
    /// <summary>
    /// Removes the four content keys; Home tags on items are not touched.
    /// </summary>
    internal static void Clear(ItemDrop.ItemData pack) { foreach (var k in new[] { Key, WidthKey, HeightKey, CountKey }) pack.m_customData.Remove(k); }

    /// <summary>
    /// Pack is the clone that receives the captured contents; Source lists the live inventory items
    /// that were copied.
    /// </summary>
    internal sealed class Snapshot {
        internal ItemDrop.ItemData Pack; internal readonly List<ItemDrop.ItemData> Source = new List<ItemDrop.ItemData>();
    }
    /// <summary>
    /// Maps each loaded content item to its target cell in the player's inventory.
    /// </summary>
    internal sealed class RestorePlan {
        internal Inventory Contents; internal readonly Dictionary<ItemDrop.ItemData, Vector2i> Positions = new Dictionary<ItemDrop.ItemData, Vector2i>();
    }
    /// <summary>
    /// Clones the worn pack with the inventory rows below the base rows (shifted up by baseRows),
    /// plus its accessories. Accessories are tagged with their home cell "x:y" and packed into rows
    /// after the attached items. Example: width 8, 3 accessories, height 2 gives rows 2 and 3 at x
    /// 0..2 of row 2, and height becomes 3.
    /// </summary>
    internal static Snapshot Capture(Player player, ItemDrop.ItemData pack) {
        PortablePacks.Prepare(player);
        var snapshot = new Snapshot { Pack = pack.Clone() };
        int baseRows = BackpackInventory.BaseRows(player), width = player.GetInventory().GetWidth();
        // Starting height covers the tier's slots, rounded up: 20 slots at width 8 give (20+7)/8 =
        // 3 rows, and 0 slots still give 1.
        int height = Math.Max(1, (PackUpgradePolicy.Slots(PackItems.Tier(pack)) + width - 1) / width);
        var items = new List<ItemDrop.ItemData>();
        int recovered = 0;
        foreach (var it in player.GetInventory().GetAllItems()) {
            // Attached means below the base rows and not an equipment item; accessories come from
            // PortablePacks.Accessory. Loaded packs throw, so packs never nest.
            bool attached = it.m_gridPos.y >= baseRows && !BackpackInventory.EquipmentItem(player, it);
            if (!attached && !PortablePacks.Accessory(player, it)) continue;
            if (Loaded(it)) throw new InvalidOperationException("A loaded backpack cannot be stored in another backpack.");
            var item = it.Clone();
            if (attached) {
                item.m_customData.Remove(Home);
                item.m_gridPos = new Vector2i(it.m_gridPos.x, it.m_gridPos.y - baseRows);
                height = Math.Max(height, item.m_gridPos.y + 1);
            } else {
                item.m_customData[Home] = it.m_gridPos.x + ":" + it.m_gridPos.y;
                // Accessories are parked at row 255 until the final height is known.
                item.m_gridPos = new Vector2i(recovered++ % width, 255);
            }
            snapshot.Source.Add(it); items.Add(item);
        }
        int recoveryStart = height;
        recovered = 0;
        // Second pass lays accessories row by row after the attached rows. With width 8, height 2
        // and 10 accessories they take (0..7,2) and (0..1,3), and height grows by (10+7)/8 = 2 to
        // 4.
        foreach (var item in items) {
            if (item.m_customData.ContainsKey(Home)) { item.m_gridPos = new Vector2i(recovered % width, recoveryStart + recovered / width); recovered++; }
        }
        height += (recovered + width - 1) / width;
        // Same 256-row limit that Open and Validate enforce.
        if (height > 256) throw new InvalidOperationException("Backpack contents exceed the saved grid limits.");
        var inv = new Inventory("OctoPack contents", null, width, height);
        inv.GetAllItems().AddRange(items);
        Store(snapshot.Pack, inv);
        // Records the player's BossProgress mask on the captured pack as invariant-culture text.
        snapshot.Pack.m_customData["OctoPack.WorldKeepsakes.v1"] = BossProgress.MaskFor(player).ToString(CultureInfo.InvariantCulture);
        return snapshot;
    }
    /// <summary>
    /// Computes every target cell without moving anything, so a conflict throws before the
    /// inventory changes. Cells held by non-equipment items count as occupied.
    /// </summary>
    internal static RestorePlan Plan(Player player, ItemDrop.ItemData pack) {
        var plan = new RestorePlan { Contents = Open(pack) };
        if (plan.Contents.GetAllItems().Count == 0) return plan;
        int width = player.GetInventory().GetWidth(), baseRows = BackpackInventory.BaseRows(player);
        int accessorySlots = PackUpgradePolicy.Slots(PackItems.Tier(pack));
        var occupied = new HashSet<int>();
        foreach (var it in player.GetInventory().GetAllItems()) if (!BackpackInventory.EquipmentItem(player, it)) occupied.Add(it.m_gridPos.y * width + it.m_gridPos.x);
        foreach (var it in plan.Contents.GetAllItems()) {
            if (it.m_customData.ContainsKey(Home)) continue;
            // Attached items return to their row offset by baseRows, in the same column; a taken
            // cell or a column beyond the current width throws.
            int x = it.m_gridPos.x, y = baseRows + it.m_gridPos.y;
            if (x >= width || !occupied.Add(y * width + x)) throw new InvalidOperationException("Free the backpack recovery cells before picking up this pack.");
            plan.Positions[it] = new Vector2i(x, y);
        }
        foreach (var it in plan.Contents.GetAllItems()) {
            string home;
            if (!it.m_customData.TryGetValue(Home, out home)) continue;
            string[] cell = home.Split(':'); int x = -1, y = -1;
            // An accessory first tries its Home cell, which must parse and be free inside the base
            // rows. Next comes the first free base cell in row-major order, then the tier's cells
            // after the base rows: with width 8, 4 base rows and 3 slots, these are indices 32–34,
            // i.e. (0..2,4).
            if (cell.Length == 2 && int.TryParse(cell[0], out x) && int.TryParse(cell[1], out y) && x >= 0 && x < width && y >= 0 && y < baseRows && !occupied.Contains(y * width + x)) {
                occupied.Add(y * width + x); plan.Positions[it] = new Vector2i(x, y); continue;
            }
            bool found = false;
            for (int cellIndex = 0; cellIndex < baseRows * width && !found; cellIndex++) if (occupied.Add(cellIndex)) { plan.Positions[it] = new Vector2i(cellIndex % width, cellIndex / width); found = true; }
            for (int accessoryCell = 0; accessoryCell < accessorySlots && !found; accessoryCell++) {
                int cellIndex = baseRows * width + accessoryCell;
                if (occupied.Add(cellIndex)) { plan.Positions[it] = new Vector2i(accessoryCell % width, baseRows + accessoryCell / width); found = true; }
            }
            if (!found) throw new InvalidOperationException("Free a slot for this pack's attached accessory before picking it up.");
        }
        return plan;
    }
    /// <summary>
    /// Applies a plan from Plan: each item takes its planned cell, loses its Home tag and is added
    /// straight to the inventory's item list, then the pack's content keys are removed.
    /// </summary>
    internal static void Restore(Player player, ItemDrop.ItemData pack, RestorePlan plan) {
        var inventory = player.GetInventory();
        foreach (var pair in plan.Positions) {
            pair.Key.m_gridPos = pair.Value; pair.Key.m_customData.Remove(Home); inventory.GetAllItems().Add(pair.Key);
        }
        Clear(pack);
    }
}
}
