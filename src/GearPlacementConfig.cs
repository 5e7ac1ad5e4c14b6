/*
 * Binds per-group and per-item placement settings (offset, sway pivot, angles, sway limits and
 * three tri-state switches) into a BepInEx ConfigFile, then folds them into one effective pose per
 * mounted item. The constructor binds a section for each fixed group name. For binds the group
 * section plus one or two item sections for a given item and wraps them in a Binding, whose Read
 * combines the levels. Discover periodically scans ObjectDB to create item sections for mountable
 * gear and to delete sections of items that are not mountable. Each binding pass switches
 * SaveOnConfigSet off, restores it in a finally block, and saves once only if sections were added
 * or removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using BepInEx.Configuration;
using UnityEngine;

namespace OctoPack;

internal sealed class GearPlacementConfig
{
    /// <summary>
    /// Every name GearSettingPolicy.Group can return is in this list, so Group() in For normally
    /// finds an entry the constructor already bound.
    /// </summary>
    private static readonly string[] GroupNames =
    {
        "Swords", "Axes", "PairedAxes", "Knives", "PairedKnives", "Maces", "Pickaxes", "Hoes", "Hammers",
        "TwoHandedHammers", "Atgeirs", "Spears", "Bows", "Arbalests", "Cultivators", "SnowShovels",
        "GrapplingTools", "Bucklers", "Shields", "TowerShields", "OtherWeapons"
    };

    private readonly ConfigFile config;
    /// <summary>
    /// lastDb and lastCount let Discover skip a rescan while the same ObjectDB keeps the same item
    /// count; lastCount starts at -1 so the first scan always runs.
    /// </summary>
    private ObjectDB lastDb;
    private float nextDiscovery;
    /// <summary>
    /// Counter bumped by the SettingChanged handler whenever a GearGroup.* or GearItem.* entry
    /// changes; changes in other sections leave it alone.
    /// </summary>
    internal int Revision { get; private set; }
    private readonly Dictionary<string, Entries> groups = new Dictionary<string, Entries>(StringComparer.Ordinal);
    /// <summary>
    /// Keyed by the sanitized prefab name, with ".Left" or ".Right" appended for a side section.
    /// </summary>
    private readonly Dictionary<string, Entries> items = new Dictionary<string, Entries>(StringComparer.Ordinal);
    private int lastCount = -1;

    internal GearPlacementConfig(ConfigFile config)
    {
        this.config = config;
        config.SettingChanged += (sender, e) =>
        {
            string section = e.ChangedSetting.Definition.Section;
            if (section.StartsWith("GearGroup.", StringComparison.Ordinal) || section.StartsWith("GearItem.", StringComparison.Ordinal)) Revision++;
        };
        // Suspends per-entry saving while all group sections are bound; the finally block restores
        // the previous flag even if a bind throws.
        bool save = config.SaveOnConfigSet;
        config.SaveOnConfigSet = false;
        try
        {
            foreach (string name in GroupNames) Group(name);
        }
        finally
        {
            config.SaveOnConfigSet = save;
        }
    }

    /// <summary>
    /// The ConfigOrder tag carries the display order; Bind passes descending values 100 to 93 so a
    /// section's entries keep a fixed sequence.
    /// </summary>
    private static ConfigDescription Description(string text, int order, AcceptableValueBase range = null) =>
        new ConfigDescription(text, range, new ConfigOrder { Order = order });

    /// <summary>
    /// Defaults are neutral under Read: zero vectors, sway -1 (inherit), multiplier 1 and Inherit
    /// switches, so a freshly created section changes nothing.
    /// </summary>
    private Entries Bind(string section, string description) => new Entries
    {
        Offset = BakedDefaults.Bind(config, section, "Offset", Vector3.zero, Description(description + " Added position in backpack metres: X character-right, Y up, Z forward/toward character; negative Z rearward. Group and item offsets add. Reload with F6.", 100)),
        SwayPivotOffset = BakedDefaults.Bind(config, section, "SwayPivotOffset", Vector3.zero, Description("Move only the sway hinge relative to its existing mount, in backpack metres: X right, Y up, Z toward player; negative Z rearward. The resting weapon pose is compensated and stays unchanged. Group, weapon and paired-side values add. F6 reloads live.", 99)),
        Angles = BakedDefaults.Bind(config, section, "Angles", Vector3.zero, Description("Added pitch (X), yaw (Y), roll (Z), degrees about the mount in pack axes. Group rotation is applied first, then item rotation. Zero retains the existing pose. F6 reloads live.", 98)),
        SwayDegrees = BakedDefaults.Bind(config, section, "SwayDegrees", -1f, Description("Maximum walking sway. -1 inherits the next level (item -> group -> existing Motion setting). 0 disables independent sway. Sprint multiplier still applies.", 97, new AcceptableValueRange<float>(-1f, 45f))),
        SwayMultiplier = BakedDefaults.Bind(config, section, "SwayMultiplier", 1f, Description("Multiply independent sway range on all axes. Group and item multipliers multiply. Bedroll motion is not multiplied.", 96, new AcceptableValueRange<float>(0f, 4f))),
        FixedMount = BakedDefaults.Bind(config, section, "FixedMount", GearSetting.Inherit, Description("Enabled: no independent sway/contact displacement; the parent pack/bedroll still moves. Disabled: allow independent sway. Inherit: item -> group -> existing default. Picks default to fixed on the moving roll.", 95)),
        PreventClipping = BakedDefaults.Bind(config, section, "PreventClipping", GearSetting.Inherit, Description("Enable/disable cosmetic pack/bedroll contact correction for this mount. Inherit uses the next level, then Motion/PreventPackClipping. Disable while positioning if contact pushes against your edits.", 94)),
        FollowBedroll = BakedDefaults.Bind(config, section, "FollowBedroll", GearSetting.Inherit, Description("Enabled: parent this mount to the moving bedroll. Disabled: parent it to the pack. Inherit uses the next level, then the current default (picks follow the bedroll).", 93))
    };

    private Entries Group(string name)
    {
        // Binds lazily and caches, so repeated calls for one name return the same Entries.
        if (!groups.TryGetValue(name, out Entries entries)) groups[name] = entries = Bind("GearGroup." + name, "Adjust every member of this group.");
        return entries;
    }

    private Entries Item(string prefab, string side)
    {
        // Example: prefab "Axe[1]" with side "Left" gives key "Axe_1_.Left" and section
        // "GearItem.Axe_1_.Left", while the description keeps the raw prefab name.
        string key = Safe(prefab) + (side.Length == 0 ? "" : "." + side);
        if (!items.TryGetValue(key, out Entries entries))
            items[key] = entries = Bind("GearItem." + key, "Adjust only " + prefab + (side.Length == 0 ? "" : " / " + side) + ".");
        return entries;
    }

    private static string Safe(string value)
    {
        // A null name becomes "Unknown"; brackets, '=' and control characters, which carry meaning
        // in .cfg section headers and key=value lines, become '_'.
        char[] chars = (value ?? "Unknown").ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            if (chars[i] == '[' || chars[i] == ']' || chars[i] == '=' || char.IsControl(chars[i])) chars[i] = '_';
        return new string(chars);
    }

    /// <summary>
    /// A paired item gets three levels: group, whole weapon (side "") and its own side. Any other
    /// item gets group and item only, with Whole null. The file is saved only when this call
    /// created a new item section.
    /// </summary>
    internal Binding For(string prefab, string key, bool bow, MountKind kind, GearProfile profile, bool paired, bool right)
    {
        bool save = config.SaveOnConfigSet;
        config.SaveOnConfigSet = false;
        int count = items.Count;
        string groupName = GearSettingPolicy.Group(prefab, key, bow, kind, profile);
        try
        {
            string side = paired ? right ? "Right" : "Left" : "";
            return new Binding
            {
                Prefab = prefab,
                GroupName = groupName,
                Side = side,
                Group = Group(groupName),
                Whole = paired ? Item(prefab, "") : null,
                Item = Item(prefab, side)
            };
        }
        finally
        {
            config.SaveOnConfigSet = save;
            if (items.Count != count) config.Save();
        }
    }

    /// <summary>
    /// Item types that can be mounted; Discover deletes the GearItem sections of any other ObjectDB
    /// item.
    /// </summary>
    private static bool Mountable(ItemDrop.ItemData.ItemType type) => type switch
    {
        ItemDrop.ItemData.ItemType.OneHandedWeapon => true,
        ItemDrop.ItemData.ItemType.Bow => true,
        ItemDrop.ItemData.ItemType.Shield => true,
        ItemDrop.ItemData.ItemType.TwoHandedWeapon => true,
        ItemDrop.ItemData.ItemType.Torch => true,
        ItemDrop.ItemData.ItemType.Tool => true,
        ItemDrop.ItemData.ItemType.Attach_Atgeir => true,
        ItemDrop.ItemData.ItemType.TwoHandedWeaponLeft => true,
        _ => false
    };

    /// <summary>
    /// Deletes the prefab's whole, Left and Right sections, both bound entries and OrphanedEntries
    /// (read from file but never bound), and drops their cached Entries. Returns true if anything
    /// was deleted so the caller knows to save.
    /// </summary>
    private bool RemoveNonWeaponSections(string prefab)
    {
        string section = "GearItem." + Safe(prefab);
        Func<ConfigDefinition, bool> matches = d => d.Section == section || d.Section == section + ".Left" || d.Section == section + ".Right";
        bool removed = false;
        // Iterates a copy of the keys because config.Remove changes the collection being
        // enumerated.
        foreach (ConfigDefinition definition in new List<ConfigDefinition>(config.Keys))
        {
            if (!matches(definition)) continue;
            config.Remove(definition);
            removed = true;
        }
        // OrphanedEntries is read through reflection, including non-public members; if it is
        // absent or not an IDictionary, this step is skipped.
        if (typeof(ConfigFile).GetProperty("OrphanedEntries", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(config, null) is IDictionary orphaned)
        {
            // Matches are collected first and removed afterwards, again to avoid modifying the
            // dictionary during enumeration.
            List<ConfigDefinition> stale = new List<ConfigDefinition>();
            foreach (object key in orphaned.Keys)
                if (key is ConfigDefinition definition && matches(definition)) stale.Add(definition);
            foreach (ConfigDefinition definition in stale)
            {
                orphaned.Remove(definition);
                removed = true;
            }
        }
        items.Remove(Safe(prefab));
        items.Remove(Safe(prefab) + ".Left");
        items.Remove(Safe(prefab) + ".Right");
        return removed;
    }

    internal void Discover()
    {
        // Runs at most once every 2 seconds of real time.
        if (Time.realtimeSinceStartup < nextDiscovery) return;
        nextDiscovery = Time.realtimeSinceStartup + 2f;
        ObjectDB db = ObjectDB.instance;
        if (!db || db.m_items == null || db == lastDb && db.m_items.Count == lastCount) return;
        lastDb = db;
        lastCount = db.m_items.Count;
        int count = items.Count;
        bool removed = false;
        bool save = config.SaveOnConfigSet;
        config.SaveOnConfigSet = false;
        try
        {
            foreach (GameObject prefab in db.m_items)
            {
                if (!prefab) continue;
                ItemDrop drop = prefab.GetComponent<ItemDrop>();
                if (!drop) continue;
                ItemDrop.ItemData.SharedData shared = drop.m_itemData.m_shared;
                if (!Mountable(shared.m_itemType))
                {
                    removed |= RemoveNonWeaponSections(prefab.name);
                    continue;
                }
                bool bow = shared.m_itemType == ItemDrop.ItemData.ItemType.Bow;
                bool shield = shared.m_itemType == ItemDrop.ItemData.ItemType.Shield;
                GearProfile profile = EquipmentProfile.Select(prefab.name, shared.m_name, bow);
                MountKind kind = EquipmentLayout.Classify(shield, prefab.name, BackpackPlugin.Instance.BucklerNames.Value);
                // OtherWeapons items get no item section here, though For will still bind one if
                // such an item is mounted.
                if (GearSettingPolicy.Group(prefab.name, shared.m_name, bow, kind, profile) == "OtherWeapons") continue;
                Item(prefab.name, "");
                // Paired weapons also get Right and Left sections next to the whole-weapon
                // section, matching what For binds for them.
                if (WeaponRevision.For(prefab.name, shared.m_name, bow).Pair)
                {
                    Item(prefab.name, "Right");
                    Item(prefab.name, "Left");
                }
            }
        }
        finally
        {
            config.SaveOnConfigSet = save;
            // Saves once if anything was deleted or any item section was added.
            if (removed || items.Count != count) config.Save();
        }
    }

    internal sealed class Entries
    {
        internal ConfigEntry<Vector3> Offset;
        internal ConfigEntry<Vector3> Angles;
        internal ConfigEntry<Vector3> SwayPivotOffset;
        internal ConfigEntry<float> SwayDegrees;
        internal ConfigEntry<float> SwayMultiplier;
        internal ConfigEntry<GearSetting> FixedMount;
        internal ConfigEntry<GearSetting> PreventClipping;
        internal ConfigEntry<GearSetting> FollowBedroll;
    }

    /// <summary>
    /// Group is always set. For a paired item, Whole is the whole-weapon section and Item is the
    /// side section. Otherwise Whole is null and Item is the item's own section.
    /// </summary>
    internal sealed class Binding
    {
        internal Entries Group;
        internal Entries Whole;
        internal Entries Item;
        internal string Prefab;
        internal string GroupName;
        internal string Side;

        /// <summary>
        /// Side scope reaches the side section only for paired items; every other non-group scope
        /// edits the whole-weapon section, or the single item section when unpaired.
        /// </summary>
        internal Entries EditTarget(GearEditScope scope)
        {
            if (scope == GearEditScope.Group) return Group;
            if (scope == GearEditScope.Side && Whole != null) return Item;
            return Whole ?? Item;
        }

        /// <summary>
        /// Offsets and pivot offsets add across levels, and multipliers multiply (group 2, whole 1,
        /// item 0.5 gives 1). Angles stay separate per level so they can be applied in order. For
        /// sway and the switches, the most specific level that is not inheriting wins: with group
        /// sway 10 and both item levels at -1, the result is 10; item 5 gives 5.
        /// </summary>
        internal Pose Read() => new Pose
        {
            SwayPivotOffset = Group.SwayPivotOffset.Value + (Whole != null ? Whole.SwayPivotOffset.Value : Vector3.zero) + Item.SwayPivotOffset.Value,
            Offset = Group.Offset.Value + (Whole != null ? Whole.Offset.Value : Vector3.zero) + Item.Offset.Value,
            GroupAngles = Group.Angles.Value,
            WeaponAngles = Whole != null ? Whole.Angles.Value : Vector3.zero,
            ItemAngles = Item.Angles.Value,
            SwayDegrees = GearSettingPolicy.Sway(GearSettingPolicy.Sway(Group.SwayDegrees.Value, Whole != null ? Whole.SwayDegrees.Value : -1f), Item.SwayDegrees.Value),
            SwayMultiplier = Group.SwayMultiplier.Value * (Whole != null ? Whole.SwayMultiplier.Value : 1f) * Item.SwayMultiplier.Value,
            FixedMount = GearSettingPolicy.Choose(GearSettingPolicy.Choose(Group.FixedMount.Value, Whole != null ? Whole.FixedMount.Value : GearSetting.Inherit), Item.FixedMount.Value),
            PreventClipping = GearSettingPolicy.Choose(GearSettingPolicy.Choose(Group.PreventClipping.Value, Whole != null ? Whole.PreventClipping.Value : GearSetting.Inherit), Item.PreventClipping.Value),
            FollowBedroll = GearSettingPolicy.Choose(GearSettingPolicy.Choose(Group.FollowBedroll.Value, Whole != null ? Whole.FollowBedroll.Value : GearSetting.Inherit), Item.FollowBedroll.Value)
        };
    }

    internal sealed class ConfigOrder
    {
        /// <summary>
        /// Nullable, so a tag can be left without an order.
        /// </summary>
        public int? Order;
    }

    /// <summary>
    /// The effective settings one Binding.Read produces for a single mount.
    /// </summary>
    internal struct Pose
    {
        internal Vector3 Offset;
        internal Vector3 GroupAngles;
        internal Vector3 WeaponAngles;
        internal Vector3 ItemAngles;
        internal Vector3 SwayPivotOffset;
        internal float SwayDegrees;
        internal float SwayMultiplier;
        internal GearSetting FixedMount;
        internal GearSetting PreventClipping;
        internal GearSetting FollowBedroll;
    }
}
