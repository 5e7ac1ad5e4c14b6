/*
 * Resolves item-over-group inheritance for placement settings and assigns each item to one of the
 * fixed group names used by the placement config.
 */
namespace OctoPack;

internal static class GearSettingPolicy
{
    /// <summary>
    /// Item wins unless it is Inherit: Choose(Enabled, Inherit) is Enabled, Choose(Enabled,
    /// Disabled) is Disabled.
    /// </summary>
    internal static GearSetting Choose(GearSetting group, GearSetting item) => item == GearSetting.Inherit ? group : item;
    /// <summary>
    /// Inherit yields the fallback; otherwise only Enabled gives true.
    /// </summary>
    internal static bool Resolve(GearSetting value, bool fallback) => value == GearSetting.Inherit ? fallback : value == GearSetting.Enabled;
    /// <summary>
    /// Any non-negative item value, including 0, overrides: Sway(12, 0) is 0, while Sway(12, -1) is
    /// 12.
    /// </summary>
    internal static float Sway(float group, float item) => item >= 0f ? item : group;
    /// <summary>
    /// First matching rule wins. Mount kind is checked first, then lowercase substring tests on the
    /// prefab name and key, then the profile. Order matters: a name containing both "knife" and
    /// "spear" lands in Knives, and a Sword-profile item whose name contains "mace" lands in Maces.
    /// </summary>
    internal static string Group(string prefab, string key, bool bow, MountKind kind, GearProfile profile)
    {
        if (kind == MountKind.Buckler) return "Bucklers";
        if (kind == MountKind.Shield) return profile == GearProfile.TowerShield ? "TowerShields" : "Shields";
        // Joined with a space so a match can come from either the prefab name or the key.
        string normal = (prefab + " " + key).ToLowerInvariant();
        if (normal.Contains("skoll") || normal.Contains("sköll") || normal.Contains("hati")) return "PairedKnives";
        if (WeaponRevision.IsPairedAxes(prefab, key)) return "PairedAxes";
        if (normal.Contains("crossbow") || normal.Contains("arbalest")) return "Arbalests";
        if (normal.Contains("grappl")) return "GrapplingTools";
        if (normal.Contains("cultivator")) return "Cultivators";
        if (normal.Contains("shovel")) return "SnowShovels";
        // The TwoHandedHammer profile is tested here, ahead of the name-based mace and knife
        // rules, so the profile fallback below never sees it.
        if (profile == GearProfile.TwoHandedHammer || normal.Contains("sledge") || normal.Contains("stagbreaker") || normal.Contains("demolisher")) return "TwoHandedHammers";
        if (normal.Contains("mace") || normal.Contains("porcupine") || normal.Contains("frostner")) return "Maces";
        if (normal.Contains("knife") || normal.Contains("dagger")) return "Knives";
        if (normal.Contains("spear") || normal.Contains("splitnir") || normal.Contains("splitner")) return "Spears";
        return profile switch
        {
            GearProfile.Sword => "Swords",
            GearProfile.Axe => "Axes",
            GearProfile.Hoe => "Hoes",
            GearProfile.Bow => "Bows",
            GearProfile.Hammer => "Hammers",
            GearProfile.Pickaxe => "Pickaxes",
            GearProfile.TwoHandedHammer => "TwoHandedHammers",
            GearProfile.Atgeir => "Atgeirs",
            GearProfile.Spear => "Spears",
            _ => bow ? "Bows" : "OtherWeapons"
        };
    }
}
