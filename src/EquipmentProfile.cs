/*
 * Maps a weapon's names to a GearProfile and gives each profile a grip height and an outward
 * offset. The three-argument Select tries the prefab name first, then the item key with "$item_"
 * removed. Name tests run in a fixed order on the lowercased name, and the first match wins.
 */
using System;

namespace OctoPack
{
    /// <summary>
    /// Classifies the exact weapon prefab (with item token as fallback).
    /// This profile knows only rendered dimensions, never bearers.
    /// </summary>
    public static class EquipmentProfile
    {
        public static GearProfile Select(string prefab, string key, bool bow)
        {
            var byPrefab = Select(prefab, bow);
            if (byPrefab != GearProfile.Other) return byPrefab;
            // Reached only when bow is false, since a true bow flag makes the prefab lookup return
            // at least Bow; a null key becomes an empty name and yields Other.
            return Select((key ?? "").Replace("$item_", ""), bow);
        }
        /// <summary>
        /// Order matters: "pickaxe" is matched before the "axe" prefix test, and the tool checks
        /// come before the bow flag, so a name equal to "hammer" stays Hammer even when bow is
        /// true.
        /// </summary>
        public static GearProfile Select(string prefab, bool bow)
        {
            var name = (prefab ?? "").ToLowerInvariant();
            if (name.Contains("tower")) return GearProfile.TowerShield;
            if (name.Contains("atgeir")) return GearProfile.Atgeir;
            if (name.StartsWith("spear", StringComparison.Ordinal)) return GearProfile.Spear;
            if (name.Contains("pickaxe")) return GearProfile.Pickaxe;
            if (name.Contains("sledge") || name.Contains("stagbreaker") ||
                name.Contains("demolisher")) return GearProfile.TwoHandedHammer;
            if (name == "hammer") return GearProfile.Hammer;
            if (name == "hoe") return GearProfile.Hoe;
            if (bow) return GearProfile.Bow;
            if (name.Contains("sword")) return GearProfile.Sword;
            if (name.StartsWith("axe", StringComparison.Ordinal)) return GearProfile.Axe;
            return GearProfile.Other;
        }

        /// <summary>Grip height measured from the weapon's own origin.</summary>
        public static float Height(GearProfile profile)
        {
            switch (profile)
            {
                case GearProfile.Pickaxe: return 0.22f;
                case GearProfile.TwoHandedHammer: return 0.50f;
                case GearProfile.Hammer: return 0.62f;
                case GearProfile.Hoe: return 0.58f;
                case GearProfile.Axe: return 0.59f;
                case GearProfile.Bow: return 0.34f;
                default: return 0.62f;
            }
        }

        /// <summary>Uniform outward offset per gear profile.</summary>
        public static float Outset(GearProfile profile)
        {
            switch (profile)
            {
                case GearProfile.TwoHandedHammer: return 0.015f;
                case GearProfile.Hammer: return 0.025f;
                case GearProfile.Hoe: return 0.040f;
                case GearProfile.Sword: return 0.027f;
                default: return 0.020f;
            }
        }
    }
}
