/*
 * Turns the BeltStrength item into a tiered backpack and manages its eight crafting recipes. A
 * marker key in an item's custom data holds its tier; Mark writes it and Decorate rebuilds the
 * item's per-item shared data (name, description, icon, weight) to match. Tick runs every two
 * seconds: it builds the recipes once ObjectDB and ZNetScene exist and the boss drops can be
 * found, then redecorates the local player's inventory. Harmony hooks make the pack count toward
 * requirements and gate upgrades behind the previous-tier pack and a boss defeat. Upgrades rewrite
 * the existing pack in place instead of letting vanilla crafting create a new item.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace OctoPack;

internal static class PackItems
{
internal const string Marker = "OctoPack.Item.v1";
/// <summary>
/// Index is the tier: tier 0 is Traveller, and tier n needs the pack named at n-1 and a defeat of
/// the boss named at n.
/// </summary>
internal static readonly string[] Names = { "Traveller", "Eikthyr", "Elder", "Bonemass", "Moder", "Yagluth", "Queen", "Fader" };
/// <summary>
/// Index in this list is the recipe's tier, which is why Requirements and Craft use IndexOf to tell
/// pack recipes from other recipes.
/// </summary>
internal static readonly List<Recipe> Recipes = new();
/// <summary>
/// ObjectDB the recipes were added to, so they can be taken out of that same instance later.
/// </summary>
private static ObjectDB database;
private static GameObject cache;
private static Sprite icon;
private static Texture2D texture;
/// <summary>
/// Real-time moment of the next allowed Tick, which throttles the work to once every two seconds.
/// </summary>
private static float nextTick;
internal static bool Is(ItemDrop.ItemData item) => item != null && item.m_customData.ContainsKey(Marker);
/// <summary>
/// Returns 0 both for non-pack items and for marker values that do not parse as an integer.
/// </summary>
internal static int Tier(ItemDrop.ItemData item) => Is(item) && int.TryParse(item.m_customData[Marker], out int tier) ? PackUpgradePolicy.ClampTier(tier) : 0;
internal static void Mark(ItemDrop.ItemData item, int tier)
{
    item.m_customData[Marker] = PackUpgradePolicy.ClampTier(tier).ToString();
    // The ID is set only once, so upgrading with Mark keeps the pack's identity and log lines
    // refer to the same item.
    if (!item.m_customData.ContainsKey("OctoPack.ItemID")) item.m_customData["OctoPack.ItemID"] = Guid.NewGuid().ToString("N");
    Decorate(item);
}
internal static void Decorate(ItemDrop.ItemData item)
{
    if (!Is(item)) return;
    int tier = Tier(item); string name = "OctoPack — " + Names[tier];
    // The name encodes the tier, so a matching name means the item is already decorated and Tick
    // can run this repeatedly without cloning again.
    if (item.m_shared.m_name == name) return;
    // Shallow-copies the shared data, so the edits below apply to this item alone and not to other
    // items that share the prefab's SharedData.
    item.m_shared = (ItemDrop.ItemData.SharedData)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item.m_shared, null);
    item.m_shared.m_name = name;
    item.m_shared.m_description = (tier > 0 ? "Upgrade requires your " + Names[tier - 1] + " pack (equipped or in inventory) and personal defeat of " + Names[tier] + ".\n" : "") + "Equip in the backpack side tab between armor and weight.\n" + PackUpgradePolicy.Slots(tier) + " backpack slots; +" + PackUpgradePolicy.Carry(tier) + " carrying capacity.\n" + (tier < 7 ? "Craft the next version using this pack and the next boss's main drop after personally defeating that boss." : "Fully upgraded.");
    item.m_shared.m_itemType = ItemDrop.ItemData.ItemType.Material;
    item.m_shared.m_questItem = false;
    item.m_shared.m_weight = 2f;
    item.m_shared.m_maxStackSize = 1; item.m_shared.m_maxQuality = 1; item.m_shared.m_useDurability = false;
    item.m_shared.m_equipStatusEffect = null;
    item.m_shared.m_icons = new[] { Icon() };
    item.m_equipped = false;
}
internal static Sprite Icon()
{
    if (icon) return icon;
    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("OctoPack.ItemIcon"))
    {
        // Reads exactly 128×128×4 = 65536 bytes of raw RGBA and fails if the stream ends early.
        byte[] raw = new byte[128 * 128 * 4]; int n = 0; while (n < raw.Length) { int r = stream.Read(raw, n, raw.Length - n); if (r <= 0) throw new InvalidDataException("Backpack item icon missing"); n += r; }
        byte[] rows = new byte[raw.Length];
        // Flips rows vertically: each row is 512 bytes, and source row 0 lands in row 127, because
        // LoadRawTextureData fills the texture from the bottom row up.
        for (int y = 0; y < 128; y++) Array.Copy(raw, y * 512, rows, (127 - y) * 512, 512);
        texture = new Texture2D(128, 128, TextureFormat.RGBA32, false) { name = "OctoPack_ItemIcon", filterMode = FilterMode.Point, wrapMode = TextureWrapMode.Clamp };
        texture.LoadRawTextureData(rows);
        // Uploads to the GPU and marks the texture non-readable.
        texture.Apply(false, true);
        icon = Sprite.Create(texture, new Rect(0, 0, 128, 128), new Vector2(.5f, .5f), 128);
        return icon;
    }
}
internal static void DecorateInventory(Inventory inv)
{
    foreach (ItemDrop.ItemData item in inv.GetAllItems()) Decorate(item);
}
internal static void Tick()
{
    if (Time.realtimeSinceStartup < nextTick) return;
    nextTick = Time.realtimeSinceStartup + 2f;
    Ensure();
    Player player = Player.m_localPlayer;
    if (!player) return;
    DecorateInventory(player.GetInventory());
    PackEquipment.Tick(player);
    // Keeps the equipped pack known to the player, since it may not sit in the inventory that
    // vanilla scans.
    if (PackEquipment.Item(player) != null) AccessTools.Method(typeof(Player), "AddKnownItem", new[] { typeof(ItemDrop.ItemData) }).Invoke(player, new object[] { PackEquipment.Item(player) });
    if (Recipes.Count > 0) AccessTools.Method(typeof(Player), "UpdateKnownRecipesList").Invoke(player, null);
}
private static Piece.Requirement Cost(ItemDrop drop, int count) => new() { m_resItem = drop, m_amount = count, m_amountPerLevel = 0 };
private static ItemDrop MainDrop(string boss)
{
    GameObject prefab = ZNetScene.instance ? ZNetScene.instance.GetPrefab(boss) : null;
    CharacterDrop drop = prefab ? prefab.GetComponent<CharacterDrop>() : null;
    // Reads the private drop list by reflection and returns null when the boss prefab, its
    // CharacterDrop or the list is missing.
    if ((drop ? AccessTools.Field(typeof(CharacterDrop), "m_drops").GetValue(drop) : null) is not System.Collections.IEnumerable drops) return null;
    // Returns the first drop that has an ItemDrop and whose name does not start with "Trophy".
    foreach (object item in drops) { GameObject candidate = AccessTools.Field(item.GetType(), "m_prefab").GetValue(item) as GameObject; if (candidate && !candidate.name.StartsWith("Trophy", StringComparison.OrdinalIgnoreCase) && candidate.GetComponent<ItemDrop>()) return candidate.GetComponent<ItemDrop>(); }
    return null;
}
private static void Ensure()
{
    ObjectDB objectDb = ObjectDB.instance;
    // Rebuilds only when ObjectDB changed or the recipe set is incomplete; otherwise it returns at
    // once.
    if (!objectDb || !ZNetScene.instance || (database == objectDb && Recipes.Count == Names.Length)) return;
    GameObject original = objectDb.GetItemPrefab("BeltStrength");
    GameObject bench = ZNetScene.instance.GetPrefab("piece_workbench"); CraftingStation station = bench ? bench.GetComponent<CraftingStation>() : null;
    if (!original || !station) return;
    // Any missing ingredient or boss drop aborts without touching the existing recipes, so the
    // next Tick tries again.
    List<ItemDrop> baseIngredients = new(); foreach (string name in new[] { "DeerHide", "LeatherScraps", "BoneFragments", "Resin" }) { GameObject prefab = objectDb.GetItemPrefab(name); if (!prefab) return; baseIngredients.Add(prefab.GetComponent<ItemDrop>()); }
    ItemDrop[] bossDrops = new ItemDrop[BossProgress.Prefabs.Length]; for (int i = 0; i < bossDrops.Length; i++) { bossDrops[i] = MainDrop(BossProgress.Prefabs[i]); if (!bossDrops[i]) return; }
    // Templates live under an inactive, scene-persistent root, so they never appear in the world
    // but survive scene loads.
    DisposeRecipes(); database = objectDb; cache = new GameObject("OctoPack_RecipeTemplates"); cache.SetActive(false); UnityEngine.Object.DontDestroyOnLoad(cache);
    for (int tier = 0; tier < Names.Length; tier++)
    {
        // Named after the original prefab so AfterCraft and vanilla lookups treat crafted copies
        // as BeltStrength items.
        GameObject go = new("BeltStrength"); go.transform.SetParent(cache.transform, false); go.SetActive(false);
        ItemDrop drop = go.AddComponent<ItemDrop>();
        drop.m_itemData = original.GetComponent<ItemDrop>().m_itemData.Clone();
        drop.m_itemData.m_dropPrefab = original;
        // A fresh dictionary keeps the marker from being written into the original prefab's custom
        // data.
        drop.m_itemData.m_customData = new();
        Mark(drop.m_itemData, tier);
        drop.m_itemData.m_customData["OctoPack.Template"] = "1";
        Recipe recipe = ScriptableObject.CreateInstance<Recipe>(); recipe.name = "Recipe_OctoPack_" + Names[tier];
        recipe.m_item = drop; recipe.m_amount = 1; recipe.m_enabled = true; recipe.m_minStationLevel = 1; recipe.m_craftingStation = station; recipe.m_repairStation = station;
        // Tier 0 costs 10 DeerHide, 10 LeatherScraps, 4 BoneFragments and 2 Resin; tier n costs
        // the tier n-1 template plus the main drop of the boss that precedes it.
        recipe.m_resources = tier == 0
            ? new[] { Cost(baseIngredients[0],10), Cost(baseIngredients[1],10), Cost(baseIngredients[2],4), Cost(baseIngredients[3],2) }
            : UpgradeCosts(Recipes[tier - 1].m_item, bossDrops[tier - 1]);
        Recipes.Add(recipe); objectDb.m_recipes.Add(recipe);
        if (tier > 0) BackpackPlugin.Instance.LogPackItem("Pack upgrade " + Names[tier] + " uses main boss drop from the loaded prefab: " + bossDrops[tier - 1].gameObject.name);
    }
}
internal static Piece.Requirement[] UpgradeCosts(ItemDrop previous, ItemDrop bossDrop)
{
    if (!previous || !Is(previous.m_itemData) || !bossDrop) throw new ArgumentException("Upgrade requires a previous pack template and boss drop.");
    return new[] { Cost(previous, 1), Cost(bossDrop, 1) };
}
internal static void Requirements(Player __instance, Recipe recipe, ref bool __result)
{
    // Non-pack recipes give -1 and tier 0 gives 0; both keep the vanilla result.
    int tier = Recipes.IndexOf(recipe);
    if (tier <= 0) return;
    // Can only turn a true result false: tier 2 also needs the policy to allow 1→2 for the local
    // boss mask and an Elder pack to be present.
    __result = __result && PackUpgradePolicy.CanUpgrade(tier - 1, tier, BossProgress.LocalMask) && PackEquipment.Find(__instance, tier - 1) != null;
}
internal sealed class CraftState { internal int Tier; internal HashSet<ItemDrop.ItemData> Before; }
/// <summary>
/// Runs first, before the vanilla craft: true lets vanilla craft, false cancels it. Upgrades are
/// always finished here, so the method returns false for them.
/// </summary>
[HarmonyPriority(Priority.First)]
internal static bool Craft(InventoryGui __instance, Player player, out CraftState __state)
{
    __state = null;
    Recipe recipe = AccessTools.Field(typeof(InventoryGui), "m_craftRecipe").GetValue(__instance) as Recipe; int tier = Recipes.IndexOf(recipe);
    // Foreign recipes pass through; a pack recipe with no player is cancelled.
    if (tier < 0) return true; if (!player) return false;
    Inventory inv = player.GetInventory();
    // For a new pack, remember current items so AfterCraft can find the one vanilla adds.
    if (tier == 0) { __state = new CraftState { Tier = 0, Before = new HashSet<ItemDrop.ItemData>(inv.GetAllItems()) }; return true; }
    ItemDrop.ItemData previous = PackEquipment.Find(player, tier - 1);
    if (previous == null) { player.Message(MessageHud.MessageType.Center, "This upgrade requires your " + Names[tier - 1] + " pack, equipped or in inventory."); return false; }
    if (!PackUpgradePolicy.CanUpgrade(tier - 1, tier, BossProgress.LocalMask)) { player.Message(MessageHud.MessageType.Center, "Your character must personally defeat " + Names[tier] + " before this upgrade."); return false; }
    if (!player.HaveRequirements(recipe, false, 1, 1)) return false;
    List<Piece.Requirement> real = new();
    // Leaves out the pack requirement, because the previous pack is upgraded in place below
    // instead of being consumed.
    foreach (Piece.Requirement requirement in recipe.m_resources) if (!Is(requirement.m_resItem.m_itemData)) real.Add(requirement);
    player.ConsumeResources(real.ToArray(), 1, -1, 1); Mark(previous, tier); Complete(player, previous, tier); return false;
}
/// <summary>
/// Runs after the vanilla craft, and only when Craft left a tier-0 snapshot.
/// </summary>
[HarmonyPriority(Priority.Last)]
internal static void AfterCraft(Player player, CraftState __state)
{
    if (!player || __state == null) return;
    foreach (ItemDrop.ItemData item in player.GetInventory().GetAllItems())
        if (!__state.Before.Contains(item) && item.m_dropPrefab && item.m_dropPrefab.name == "BeltStrength") { item.m_customData.Remove("OctoPack.Template"); Mark(item, 0); Complete(player, item, 0); }
}
private static void Complete(Player player, ItemDrop.ItemData pack, int tier)
{
    // Registers the pack, saves the equipment state, refreshes the backpack and raises an
    // inventory change so the UI updates.
    AccessTools.Method(typeof(Player), "AddKnownItem", new[] { typeof(ItemDrop.ItemData) }).Invoke(player, new object[] { pack });
    PackEquipment.Save(player); BackpackInventory.RefreshNow(player);
    player.Message(MessageHud.MessageType.Center, tier == 0 ? "OctoPack crafted — equip it in the backpack tab." : "OctoPack upgraded: " + Names[tier]);
    BackpackPlugin.Instance.LogPackItem("Crafted " + Names[tier] + " pack, item " + pack.m_customData["OctoPack.ItemID"]);
    AccessTools.Method(typeof(Player), "OnInventoryChanged").Invoke(player, null);
}
internal static bool InPlace(ItemDrop.ItemData item, Player player)
{
    // True for an upgrade template whose previous-tier pack the player holds or has equipped.
    return player && Is(item) && item.m_customData.ContainsKey("OctoPack.Template") && Tier(item) > 0 && PackEquipment.Find(player, Tier(item) - 1) != null;
}
internal static void Count(Inventory __instance, string name, ref int __result)
{
    // Adds one to the player's count of items with this name when the equipped pack carries it, so
    // an equipped pack meets a requirement that names it.
    Player player = Player.m_localPlayer; if (player && player.GetInventory() == __instance && PackEquipment.Item(player) is { } equipped && equipped.m_shared.m_name == name) __result++;
}
private static void DisposeRecipes()
{
    // Recipes are removed from the ObjectDB they were added to before they are destroyed.
    if (database) foreach (Recipe recipe in Recipes) database.m_recipes.Remove(recipe);
    foreach (Recipe recipe in Recipes) if (recipe) UnityEngine.Object.Destroy(recipe);
    Recipes.Clear();
    if (cache) UnityEngine.Object.Destroy(cache); cache = null; database = null;
}
internal static void Dispose()
{
    DisposeRecipes();
    // Also frees the icon and texture; Icon() rebuilds them on its next call.
    if (icon) UnityEngine.Object.Destroy(icon);
    if (texture) UnityEngine.Object.Destroy(texture);
    icon = null; texture = null;
}
}
