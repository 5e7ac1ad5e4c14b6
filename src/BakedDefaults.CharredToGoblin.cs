/*
 * Fills a dictionary that the caller passes in with per-item default settings, one entry per item
 * and setting. Each key is "GearItem." plus an item name, a newline, and a setting name. Each of
 * the five section methods adds a fixed block of 50 entries with Dictionary.Add, so running all
 * five on one dictionary gives 250 distinct keys, and running any one twice on the same dictionary
 * throws at the first repeated key. Item blocks are eight keys long and do not line up with method
 * boundaries, so some items get their first settings from one section and the rest from the next.
 * Values are stored boxed as object, so readers must unbox them to their exact runtime types:
 * Vector3, float or GearSetting.
 */
using BepInEx.Configuration;
using HarmonyLib;
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack
{
    internal static partial class BakedDefaults
    {
        /// <summary>
        /// Adds 50 entries: full eight-setting blocks for six items, from
        /// charred_greatsword_thrustfeint through CrossbowArbalest, then only the first two
        /// settings of CrossbowGold, so 6 × 8 + 2 = 50. A null d makes the first Add throw
        /// NullReferenceException before anything is stored.
        /// </summary>
        private static void Section750(Dictionary<string, object> d)
        {
            // Every item block uses the same eight settings in the same order: three Vector3
            // values, two float values, then three GearSetting values. Lookups must rebuild these
            // key strings exactly, including case, because matching is ordinal unless d was
            // created with a custom comparer.
            d.Add("GearItem.charred_greatsword_thrustfeint\nOffset", new Vector3(0f, 0f, 0f));
            // Each Vector3 entry gets its own new value; Vector3 is a struct, so boxing copies it,
            // and changing an unboxed copy never alters another entry.
            d.Add("GearItem.charred_greatsword_thrustfeint\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.charred_greatsword_thrustfeint\nAngles", new Vector3(0f, 0f, 0f));
            // -1f is a float literal stored as object, so reading it back needs an unbox to float;
            // unboxing it as double or int throws InvalidCastException.
            d.Add("GearItem.charred_greatsword_thrustfeint\nSwayDegrees", -1f);
            // SwayMultiplier is a separate float entry holding 1f; nothing in this method derives
            // it from SwayDegrees or the other way round.
            d.Add("GearItem.charred_greatsword_thrustfeint\nSwayMultiplier", 1f);
            // The enum value is boxed as well, so it unboxes only to GearSetting or to that enum's
            // underlying integer type.
            d.Add("GearItem.charred_greatsword_thrustfeint\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.charred_greatsword_thrustfeint\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.charred_greatsword_thrustfeint\nFollowBedroll", GearSetting.Inherit);
            // The _l and _r suffixes are part of the item name, so each of the two gets its own
            // independent eight-key block, and editing one leaves the other unchanged.
            d.Add("GearItem.charred_twitcher_scratch_l\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.charred_twitcher_scratch_l\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.charred_twitcher_scratch_l\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.charred_twitcher_scratch_l\nSwayDegrees", -1f);
            d.Add("GearItem.charred_twitcher_scratch_l\nSwayMultiplier", 1f);
            d.Add("GearItem.charred_twitcher_scratch_l\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.charred_twitcher_scratch_l\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.charred_twitcher_scratch_l\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.charred_twitcher_scratch_r\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.charred_twitcher_scratch_r\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.charred_twitcher_scratch_r\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.charred_twitcher_scratch_r\nSwayDegrees", -1f);
            d.Add("GearItem.charred_twitcher_scratch_r\nSwayMultiplier", 1f);
            d.Add("GearItem.charred_twitcher_scratch_r\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.charred_twitcher_scratch_r\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.charred_twitcher_scratch_r\nFollowBedroll", GearSetting.Inherit);
            // The throw item follows the same eight-key pattern; inserting a new item anywhere in
            // a section shifts which settings spill into the next method.
            d.Add("GearItem.charred_twitcher_throw\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.charred_twitcher_throw\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.charred_twitcher_throw\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.charred_twitcher_throw\nSwayDegrees", -1f);
            d.Add("GearItem.charred_twitcher_throw\nSwayMultiplier", 1f);
            d.Add("GearItem.charred_twitcher_throw\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.charred_twitcher_throw\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.charred_twitcher_throw\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.Club\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Club\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Club\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Club\nSwayDegrees", -1f);
            d.Add("GearItem.Club\nSwayMultiplier", 1f);
            d.Add("GearItem.Club\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.Club\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.Club\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.CrossbowArbalest\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowArbalest\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowArbalest\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowArbalest\nSwayDegrees", -1f);
            d.Add("GearItem.CrossbowArbalest\nSwayMultiplier", 1f);
            d.Add("GearItem.CrossbowArbalest\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.CrossbowArbalest\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.CrossbowArbalest\nFollowBedroll", GearSetting.Inherit);
            // CrossbowGold's block is split here: this method adds only Offset and
            // SwayPivotOffset, and Angles through FollowBedroll open Section800. Moving or
            // dropping either half changes its section's count of 50 and leaves the item with a
            // partial set.
            d.Add("GearItem.CrossbowGold\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowGold\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        }
        /// <summary>
        /// Adds 50 entries: the last six settings of CrossbowGold, full blocks for five items from
        /// CrossbowGold_BloodLightning through CrossbowRipperLightning, and the first four settings
        /// of CrossbowRipperNature, so 6 + 5 × 8 + 4 = 50. If d already holds any of these keys,
        /// Add throws ArgumentException, and entries added before the throw stay in d.
        /// </summary>
        private static void Section800(Dictionary<string, object> d)
        {
            // Continues CrossbowGold from Section750; the key prefix must match that method's text
            // exactly, or the item's settings end up under two different names.
            d.Add("GearItem.CrossbowGold\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowGold\nSwayDegrees", -1f);
            d.Add("GearItem.CrossbowGold\nSwayMultiplier", 1f);
            d.Add("GearItem.CrossbowGold\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.CrossbowGold\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.CrossbowGold\nFollowBedroll", GearSetting.Inherit);
            // A variant's keys share only a text prefix with CrossbowGold's keys, so a lookup by
            // exact key treats the variant as a separate item with its own block.
            d.Add("GearItem.CrossbowGold_BloodLightning\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowGold_BloodLightning\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowGold_BloodLightning\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowGold_BloodLightning\nSwayDegrees", -1f);
            d.Add("GearItem.CrossbowGold_BloodLightning\nSwayMultiplier", 1f);
            d.Add("GearItem.CrossbowGold_BloodLightning\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.CrossbowGold_BloodLightning\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.CrossbowGold_BloodLightning\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.CrossbowGold_FrostFire\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowGold_FrostFire\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowGold_FrostFire\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowGold_FrostFire\nSwayDegrees", -1f);
            d.Add("GearItem.CrossbowGold_FrostFire\nSwayMultiplier", 1f);
            d.Add("GearItem.CrossbowGold_FrostFire\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.CrossbowGold_FrostFire\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.CrossbowGold_FrostFire\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.CrossbowRipper\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowRipper\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowRipper\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowRipper\nSwayDegrees", -1f);
            d.Add("GearItem.CrossbowRipper\nSwayMultiplier", 1f);
            d.Add("GearItem.CrossbowRipper\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.CrossbowRipper\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.CrossbowRipper\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.CrossbowRipperBlood\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowRipperBlood\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowRipperBlood\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowRipperBlood\nSwayDegrees", -1f);
            d.Add("GearItem.CrossbowRipperBlood\nSwayMultiplier", 1f);
            d.Add("GearItem.CrossbowRipperBlood\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.CrossbowRipperBlood\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.CrossbowRipperBlood\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.CrossbowRipperLightning\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowRipperLightning\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowRipperLightning\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowRipperLightning\nSwayDegrees", -1f);
            d.Add("GearItem.CrossbowRipperLightning\nSwayMultiplier", 1f);
            d.Add("GearItem.CrossbowRipperLightning\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.CrossbowRipperLightning\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.CrossbowRipperLightning\nFollowBedroll", GearSetting.Inherit);
            // CrossbowRipperNature is split after SwayDegrees: its first four settings are here,
            // and SwayMultiplier through FollowBedroll open Section850.
            d.Add("GearItem.CrossbowRipperNature\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowRipperNature\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowRipperNature\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.CrossbowRipperNature\nSwayDegrees", -1f);
        }
        /// <summary>
        /// Adds 50 entries: the last four settings of CrossbowRipperNature, full blocks for
        /// Cultivator, draugr_bow, draugr_sword, DvergerArbalest_shoot and
        /// DvergerArbalest_shootAshlands, and the first six settings of
        /// DvergerArbalest_shootDeepNorth, so 4 + 5 × 8 + 6 = 50.
        /// </summary>
        private static void Section850(Dictionary<string, object> d)
        {
            // Completes CrossbowRipperNature; only with Section800 run on the same dictionary does
            // this item have all eight keys.
            d.Add("GearItem.CrossbowRipperNature\nSwayMultiplier", 1f);
            d.Add("GearItem.CrossbowRipperNature\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.CrossbowRipperNature\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.CrossbowRipperNature\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.Cultivator\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Cultivator\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Cultivator\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Cultivator\nSwayDegrees", -1f);
            d.Add("GearItem.Cultivator\nSwayMultiplier", 1f);
            d.Add("GearItem.Cultivator\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.Cultivator\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.Cultivator\nFollowBedroll", GearSetting.Inherit);
            // Item names mix casing styles, as in draugr_bow beside Cultivator; keys are stored
            // exactly as written, so a lookup with other casing misses unless d compares
            // case-insensitively.
            d.Add("GearItem.draugr_bow\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.draugr_bow\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.draugr_bow\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.draugr_bow\nSwayDegrees", -1f);
            d.Add("GearItem.draugr_bow\nSwayMultiplier", 1f);
            d.Add("GearItem.draugr_bow\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.draugr_bow\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.draugr_bow\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.draugr_sword\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.draugr_sword\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.draugr_sword\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.draugr_sword\nSwayDegrees", -1f);
            d.Add("GearItem.draugr_sword\nSwayMultiplier", 1f);
            d.Add("GearItem.draugr_sword\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.draugr_sword\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.draugr_sword\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.DvergerArbalest_shoot\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.DvergerArbalest_shoot\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.DvergerArbalest_shoot\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.DvergerArbalest_shoot\nSwayDegrees", -1f);
            d.Add("GearItem.DvergerArbalest_shoot\nSwayMultiplier", 1f);
            d.Add("GearItem.DvergerArbalest_shoot\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.DvergerArbalest_shoot\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.DvergerArbalest_shoot\nFollowBedroll", GearSetting.Inherit);
            // shoot, shootAshlands and shootDeepNorth are three distinct item names, each with its
            // own eight keys; the shared stem links none of them to another inside this
            // dictionary.
            d.Add("GearItem.DvergerArbalest_shootAshlands\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.DvergerArbalest_shootAshlands\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.DvergerArbalest_shootAshlands\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.DvergerArbalest_shootAshlands\nSwayDegrees", -1f);
            d.Add("GearItem.DvergerArbalest_shootAshlands\nSwayMultiplier", 1f);
            d.Add("GearItem.DvergerArbalest_shootAshlands\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.DvergerArbalest_shootAshlands\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.DvergerArbalest_shootAshlands\nFollowBedroll", GearSetting.Inherit);
            // This block is split after FixedMount; PreventClipping and FollowBedroll for this
            // item are added at the start of Section900.
            d.Add("GearItem.DvergerArbalest_shootDeepNorth\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.DvergerArbalest_shootDeepNorth\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.DvergerArbalest_shootDeepNorth\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.DvergerArbalest_shootDeepNorth\nSwayDegrees", -1f);
            d.Add("GearItem.DvergerArbalest_shootDeepNorth\nSwayMultiplier", 1f);
            d.Add("GearItem.DvergerArbalest_shootDeepNorth\nFixedMount", GearSetting.Inherit);
        }
        /// <summary>
        /// Adds 50 entries: the last two settings of DvergerArbalest_shootDeepNorth, then full
        /// blocks for six items from Elaking_AttackJump through FW_KnifeSkollAndHati.Left, so 2 + 6
        /// × 8 = 50.
        /// </summary>
        private static void Section900(Dictionary<string, object> d)
        {
            // Completes DvergerArbalest_shootDeepNorth, which Section850 began; running only one
            // of the two methods leaves this item with six or two keys instead of eight.
            d.Add("GearItem.DvergerArbalest_shootDeepNorth\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.DvergerArbalest_shootDeepNorth\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.Elaking_AttackJump\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Elaking_AttackJump\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Elaking_AttackJump\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Elaking_AttackJump\nSwayDegrees", -1f);
            d.Add("GearItem.Elaking_AttackJump\nSwayMultiplier", 1f);
            d.Add("GearItem.Elaking_AttackJump\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.Elaking_AttackJump\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.Elaking_AttackJump\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.FW_AxeBronze\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_AxeBronze\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_AxeBronze\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_AxeBronze\nSwayDegrees", -1f);
            d.Add("GearItem.FW_AxeBronze\nSwayMultiplier", 1f);
            d.Add("GearItem.FW_AxeBronze\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.FW_AxeBronze\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.FW_AxeBronze\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.FW_BowDraugrFang\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_BowDraugrFang\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_BowDraugrFang\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_BowDraugrFang\nSwayDegrees", -1f);
            d.Add("GearItem.FW_BowDraugrFang\nSwayMultiplier", 1f);
            d.Add("GearItem.FW_BowDraugrFang\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.FW_BowDraugrFang\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.FW_BowDraugrFang\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.FW_KnifeSilver\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_KnifeSilver\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_KnifeSilver\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_KnifeSilver\nSwayDegrees", -1f);
            d.Add("GearItem.FW_KnifeSilver\nSwayMultiplier", 1f);
            d.Add("GearItem.FW_KnifeSilver\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.FW_KnifeSilver\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.FW_KnifeSilver\nFollowBedroll", GearSetting.Inherit);
            // FW_KnifeSkollAndHati, its .Left form below and its .Right form in Section950 are
            // three separate items, with 24 keys between them.
            d.Add("GearItem.FW_KnifeSkollAndHati\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_KnifeSkollAndHati\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_KnifeSkollAndHati\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_KnifeSkollAndHati\nSwayDegrees", -1f);
            d.Add("GearItem.FW_KnifeSkollAndHati\nSwayMultiplier", 1f);
            d.Add("GearItem.FW_KnifeSkollAndHati\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.FW_KnifeSkollAndHati\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.FW_KnifeSkollAndHati\nFollowBedroll", GearSetting.Inherit);
            // The item name itself contains a dot, so splitting a key on '.' cannot find where the
            // name ends, but splitting on the newline can:
            // "GearItem.FW_KnifeSkollAndHati.Left\nAngles" splits into
            // "GearItem.FW_KnifeSkollAndHati.Left" and "Angles".
            d.Add("GearItem.FW_KnifeSkollAndHati.Left\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_KnifeSkollAndHati.Left\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_KnifeSkollAndHati.Left\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_KnifeSkollAndHati.Left\nSwayDegrees", -1f);
            d.Add("GearItem.FW_KnifeSkollAndHati.Left\nSwayMultiplier", 1f);
            d.Add("GearItem.FW_KnifeSkollAndHati.Left\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.FW_KnifeSkollAndHati.Left\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.FW_KnifeSkollAndHati.Left\nFollowBedroll", GearSetting.Inherit);
        }
        /// <summary>
        /// Adds 50 entries: full blocks for six items from FW_KnifeSkollAndHati.Right through
        /// GoblinBruteBros_Attack, then only Offset and SwayPivotOffset of
        /// GoblinBruteBros_RageAttack, so 6 × 8 + 2 = 50.
        /// </summary>
        private static void Section950(Dictionary<string, object> d)
        {
            // The .Right block pairs by name with the .Left block at the end of Section900; the
            // two come from different methods, so running only one of them leaves just one side's
            // keys in d.
            d.Add("GearItem.FW_KnifeSkollAndHati.Right\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_KnifeSkollAndHati.Right\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_KnifeSkollAndHati.Right\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_KnifeSkollAndHati.Right\nSwayDegrees", -1f);
            d.Add("GearItem.FW_KnifeSkollAndHati.Right\nSwayMultiplier", 1f);
            d.Add("GearItem.FW_KnifeSkollAndHati.Right\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.FW_KnifeSkollAndHati.Right\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.FW_KnifeSkollAndHati.Right\nFollowBedroll", GearSetting.Inherit);
            // Shield items use the same eight settings and the same values as the weapons here;
            // nothing in the key format marks an item's kind.
            d.Add("GearItem.FW_ShieldBlackmetalTower\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_ShieldBlackmetalTower\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_ShieldBlackmetalTower\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_ShieldBlackmetalTower\nSwayDegrees", -1f);
            d.Add("GearItem.FW_ShieldBlackmetalTower\nSwayMultiplier", 1f);
            d.Add("GearItem.FW_ShieldBlackmetalTower\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.FW_ShieldBlackmetalTower\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.FW_ShieldBlackmetalTower\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.FW_SwordBlackmetal\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_SwordBlackmetal\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_SwordBlackmetal\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.FW_SwordBlackmetal\nSwayDegrees", -1f);
            d.Add("GearItem.FW_SwordBlackmetal\nSwayMultiplier", 1f);
            d.Add("GearItem.FW_SwordBlackmetal\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.FW_SwordBlackmetal\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.FW_SwordBlackmetal\nFollowBedroll", GearSetting.Inherit);
            // GoblinBrute_Attack and GoblinBruteBros_Attack differ only inside the name, and so do
            // the two RageAttack items; each of the four is a distinct key prefix with its own
            // block.
            d.Add("GearItem.GoblinBrute_Attack\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinBrute_Attack\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinBrute_Attack\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinBrute_Attack\nSwayDegrees", -1f);
            d.Add("GearItem.GoblinBrute_Attack\nSwayMultiplier", 1f);
            d.Add("GearItem.GoblinBrute_Attack\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.GoblinBrute_Attack\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.GoblinBrute_Attack\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.GoblinBrute_RageAttack\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinBrute_RageAttack\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinBrute_RageAttack\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinBrute_RageAttack\nSwayDegrees", -1f);
            d.Add("GearItem.GoblinBrute_RageAttack\nSwayMultiplier", 1f);
            d.Add("GearItem.GoblinBrute_RageAttack\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.GoblinBrute_RageAttack\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.GoblinBrute_RageAttack\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.GoblinBruteBros_Attack\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinBruteBros_Attack\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinBruteBros_Attack\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinBruteBros_Attack\nSwayDegrees", -1f);
            d.Add("GearItem.GoblinBruteBros_Attack\nSwayMultiplier", 1f);
            d.Add("GearItem.GoblinBruteBros_Attack\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.GoblinBruteBros_Attack\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.GoblinBruteBros_Attack\nFollowBedroll", GearSetting.Inherit);
            // Only the first two settings of GoblinBruteBros_RageAttack are added here; the method
            // ends after SwayPivotOffset, so it sets neither Angles nor any later setting for this
            // item.
            d.Add("GearItem.GoblinBruteBros_RageAttack\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinBruteBros_RageAttack\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        }
    }
}
