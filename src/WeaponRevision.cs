/*
 * Classifies a weapon from its prefab name and key by substring matching, returning a fresh set of
 * boolean flags on each call. Both strings are joined, lowercased with the invariant culture and
 * stripped of underscores, hyphens and spaces first, so "Axe_Berserk" and "axe berserk" both
 * become "axeberserk". Several flags exclude or imply others, which fixes the order in which For
 * computes them.
 */
using System;

namespace OctoPack
{
    internal sealed class WeaponRevision
    {
        internal bool Mace, Pick, Demolisher, SideTool, CloseSpear, Grapple, Knife,
            ElementAtgeir, Himmin, BaseAtgeir, SideBow, Arbalest, Pair, PairKnife;

        /// <summary>
        /// PairKnife is left out here, but it always implies Pair, so Active still covers it.
        /// </summary>
        internal bool Active => Mace || Pick || Demolisher || SideTool || CloseSpear || Grapple || Knife ||
                                ElementAtgeir || Himmin || BaseAtgeir || SideBow || Arbalest || Pair;

        internal static bool IsPairedAxes(string prefab, string key)
        {
            // Same normalisation as For, so both methods agree on what a name contains.
            string name = (prefab + " " + key).ToLowerInvariant().Replace("_", "").Replace("-", "").Replace(" ", "");
            return name.Contains("berserk") || name.Contains("berzerk") ||
                   name.Contains("earlyaxes") || name.Contains("axesearly") ||
                   name.Contains("dualaxe") || name.Contains("twinaxe") || name.Contains("pairedaxe");
        }

        internal static WeaponRevision For(string prefab, string key, bool bow)
        {
            string text = (prefab + " " + key).ToLowerInvariant().Replace("_", "").Replace("-", "").Replace(" ", "");
            // The elemental tokens are shared by the sledge, spear and atgeir checks below.
            bool elemental = text.Contains("thunder") || text.Contains("lightning") || text.Contains("frostfire") ||
                             text.Contains("flametal") || text.Contains("fire") || text.Contains("ashlands") ||
                             text.Contains("blood") || text.Contains("frost");
            bool spear = text.Contains("spear") || text.Contains("splitnir") || text.Contains("splitner");
            bool atgeir = text.Contains("atgeir");
            var value = new WeaponRevision();
            // ToLowerInvariant keeps the "ö", so "Sköll" and "Skoll" are matched by separate
            // tokens.
            value.PairKnife = text.Contains("skoll") || text.Contains("sköll") || text.Contains("hati");
            value.Pair = value.PairKnife || IsPairedAxes(prefab, key);
            // A paired knife is not also a Knife; "skollknife" sets PairKnife and Pair only.
            value.Knife = !value.PairKnife && (text.Contains("knife") || text.Contains("dagger"));
            value.Mace = text.Contains("mace") && !text.Contains("porcupine") && !text.Contains("frostner") &&
                         !text.Contains("maceneedle") && !text.Contains("macesilver");
            value.Pick = text.Contains("pickaxe") &&
                         (text.Contains("antler") || text.Contains("bronze") || text.Contains("blackmetal"));
            value.Demolisher = text.Contains("demolisher") ||
                               text.Contains("sledge") && (elemental || text.Contains("gold"));
            value.SideTool = text.Contains("cultivator") || text.Contains("snowshovel") || text.Contains("shovel");
            value.Grapple = text.Contains("grappl");
            value.CloseSpear = spear && (text.Contains("elderbark") || text.Contains("ancientbark") ||
                text.Contains("carapace") || text.Contains("splitnir") || text.Contains("splitner") || elemental);
            value.Himmin = text.Contains("himmin") || text.Contains("atgeirhildir");
            // Himmin outranks both atgeir flags, and ElementAtgeir outranks BaseAtgeir, so at most
            // one of the three is set: "atgeirblackmetal" gives BaseAtgeir,
            // "atgeirblackmetalfrost" gives ElementAtgeir.
            value.ElementAtgeir = atgeir && !value.Himmin && elemental;
            value.BaseAtgeir = atgeir && !value.Himmin && !value.ElementAtgeir &&
                               (text.Contains("bronze") || text.Contains("iron") || text.Contains("blackmetal"));
            // Relies on the caller's bow argument, not on the text naming a bow.
            value.SideBow = bow && !text.Contains("draugr") && !text.Contains("draugher");
            // Set from the text alone, whatever the bow argument is.
            value.Arbalest = text.Contains("crossbow") || text.Contains("arbalest");
            return value;
        }
    }
}
