/*
 * Fills a dictionary supplied by the caller with constant gear entries. Each key is an item
 * identifier, a newline, then a property name, and each value is a boxed Vector3, float or
 * GearSetting. The same eight property names repeat for every item. The methods share no state
 * beyond the dictionary passed in. They only call Add, so running one twice on the same
 * dictionary, or on one that already holds any of its keys, throws ArgumentException. Each method
 * adds exactly 50 entries and stops part-way through an item, so an item's full set exists only
 * once every method that touches it has run into the same dictionary; the order they run in does
 * not change the contents.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack
{
    internal static partial class BakedDefaults
    {
        /// <summary>
        /// Adds 50 entries to d, for KnifeBlackMetal through the first six properties of
        /// KnifeGold_BloodLightning. A null d throws NullReferenceException on the first Add, and
        /// any key already present throws ArgumentException, leaving d holding the entries added
        /// before that line.
        /// </summary>
        private static void Section1250(Dictionary<string, object> d)
        {
            // Only four of KnifeBlackMetal's eight properties are added by this method. Its
            // PreventClipping and FollowBedroll are Disabled, where most items in this file use
            // Inherit.
            d.Add("GearItem.KnifeBlackMetal\nSwayMultiplier", 1f);
            d.Add("GearItem.KnifeBlackMetal\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.KnifeBlackMetal\nPreventClipping", GearSetting.Disabled);
            d.Add("GearItem.KnifeBlackMetal\nFollowBedroll", GearSetting.Disabled);
            // KnifeButcher's eight lines show the pattern most items here repeat: zero vectors,
            // SwayDegrees -1f, SwayMultiplier 1f and three Inherit settings. When scanning, the
            // entries that stray from this pattern are the ones that carry specific placement
            // data.
            d.Add("GearItem.KnifeButcher\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeButcher\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeButcher\nAngles", new Vector3(0f, 0f, 0f));
            // The value is stored boxed as object, so its literal type is what a reader must unbox
            // to. Writing -1 instead of -1f would box an int, and unboxing that as float throws
            // InvalidCastException. The same applies to every float and Vector3 literal here.
            d.Add("GearItem.KnifeButcher\nSwayDegrees", -1f);
            // Each SwayMultiplier in this file is 1f except the one for KnifeSkollAndHati.Right,
            // which is 0f.
            d.Add("GearItem.KnifeButcher\nSwayMultiplier", 1f);
            d.Add("GearItem.KnifeButcher\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.KnifeButcher\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.KnifeButcher\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.KnifeChitin\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeChitin\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeChitin\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeChitin\nSwayDegrees", -1f);
            d.Add("GearItem.KnifeChitin\nSwayMultiplier", 1f);
            d.Add("GearItem.KnifeChitin\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.KnifeChitin\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.KnifeChitin\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.KnifeCopper\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeCopper\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeCopper\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeCopper\nSwayDegrees", -1f);
            d.Add("GearItem.KnifeCopper\nSwayMultiplier", 1f);
            d.Add("GearItem.KnifeCopper\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.KnifeCopper\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.KnifeCopper\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.KnifeFlint\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeFlint\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeFlint\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeFlint\nSwayDegrees", -1f);
            d.Add("GearItem.KnifeFlint\nSwayMultiplier", 1f);
            d.Add("GearItem.KnifeFlint\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.KnifeFlint\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.KnifeFlint\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.KnifeGold\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeGold\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeGold\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeGold\nSwayDegrees", -1f);
            d.Add("GearItem.KnifeGold\nSwayMultiplier", 1f);
            d.Add("GearItem.KnifeGold\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.KnifeGold\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.KnifeGold\nFollowBedroll", GearSetting.Inherit);
            // KnifeGold_BloodLightning is split between two methods: this one adds its first six
            // properties, and Section1300 adds PreventClipping and FollowBedroll.
            d.Add("GearItem.KnifeGold_BloodLightning\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeGold_BloodLightning\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeGold_BloodLightning\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeGold_BloodLightning\nSwayDegrees", -1f);
            d.Add("GearItem.KnifeGold_BloodLightning\nSwayMultiplier", 1f);
            // This is the last entry this method adds, so KnifeGold_BloodLightning lacks its last
            // two keys until Section1300 also runs on the same dictionary.
            d.Add("GearItem.KnifeGold_BloodLightning\nFixedMount", GearSetting.Inherit);
        }

        /// <summary>
        /// Adds 50 entries to d: the last two KnifeGold_BloodLightning properties, full sets for
        /// KnifeGold_FrostFire, KnifeSilver and KnifeSkollAndHati with its .Left and .Right keys,
        /// and KnifeVoid. It has the same duplicate-key and null rules as Section1250.
        /// </summary>
        private static void Section1300(Dictionary<string, object> d)
        {
            // These two keys complete the KnifeGold_BloodLightning set that Section1250 starts.
            d.Add("GearItem.KnifeGold_BloodLightning\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.KnifeGold_BloodLightning\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.KnifeGold_FrostFire\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeGold_FrostFire\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeGold_FrostFire\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeGold_FrostFire\nSwayDegrees", -1f);
            d.Add("GearItem.KnifeGold_FrostFire\nSwayMultiplier", 1f);
            d.Add("GearItem.KnifeGold_FrostFire\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.KnifeGold_FrostFire\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.KnifeGold_FrostFire\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.KnifeSilver\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeSilver\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeSilver\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeSilver\nSwayDegrees", -1f);
            d.Add("GearItem.KnifeSilver\nSwayMultiplier", 1f);
            d.Add("GearItem.KnifeSilver\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.KnifeSilver\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.KnifeSilver\nFollowBedroll", GearSetting.Inherit);
            // The base KnifeSkollAndHati key holds the all-zero, all-Inherit pattern, while its
            // .Left and .Right keys below carry their own non-zero values.
            d.Add("GearItem.KnifeSkollAndHati\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeSkollAndHati\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeSkollAndHati\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeSkollAndHati\nSwayDegrees", -1f);
            d.Add("GearItem.KnifeSkollAndHati\nSwayMultiplier", 1f);
            d.Add("GearItem.KnifeSkollAndHati\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.KnifeSkollAndHati\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.KnifeSkollAndHati\nFollowBedroll", GearSetting.Inherit);
            // ".Left" goes into the part of the key before the newline, so
            // "GearItem.KnifeSkollAndHati.Left\nOffset" is a separate entry from the base item's
            // Offset. With the default string comparer, the suffix's case and spelling must match
            // exactly wherever the key is looked up.
            d.Add("GearItem.KnifeSkollAndHati.Left\nOffset", new Vector3(0.3999999f, 0.07999999f, 0.03f));
            d.Add("GearItem.KnifeSkollAndHati.Left\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeSkollAndHati.Left\nAngles", new Vector3(5f, -90f, 0f));
            d.Add("GearItem.KnifeSkollAndHati.Left\nSwayDegrees", -1f);
            d.Add("GearItem.KnifeSkollAndHati.Left\nSwayMultiplier", 1f);
            // This side sets FixedMount and PreventClipping to Disabled explicitly instead of
            // Inherit.
            d.Add("GearItem.KnifeSkollAndHati.Left\nFixedMount", GearSetting.Disabled);
            d.Add("GearItem.KnifeSkollAndHati.Left\nPreventClipping", GearSetting.Disabled);
            d.Add("GearItem.KnifeSkollAndHati.Left\nFollowBedroll", GearSetting.Inherit);
            // The Right side uses a different Offset and Angles from the Left, and a non-zero
            // SwayPivotOffset of (0.01, 0, 0). The two hand keys are independent entries, and
            // neither mirrors the other.
            d.Add("GearItem.KnifeSkollAndHati.Right\nOffset", new Vector3(-0.14999999f, 0.09999999f, 0f));
            d.Add("GearItem.KnifeSkollAndHati.Right\nSwayPivotOffset", new Vector3(0.01f, 0f, 0f));
            d.Add("GearItem.KnifeSkollAndHati.Right\nAngles", new Vector3(0f, 95f, 5f));
            d.Add("GearItem.KnifeSkollAndHati.Right\nSwayDegrees", -1f);
            // This is the only SwayMultiplier in the file that is not 1f.
            d.Add("GearItem.KnifeSkollAndHati.Right\nSwayMultiplier", 0f);
            // This is the only GearSetting.Enabled value in the file. Every other setting is
            // Inherit or Disabled.
            d.Add("GearItem.KnifeSkollAndHati.Right\nFixedMount", GearSetting.Enabled);
            d.Add("GearItem.KnifeSkollAndHati.Right\nPreventClipping", GearSetting.Disabled);
            d.Add("GearItem.KnifeSkollAndHati.Right\nFollowBedroll", GearSetting.Inherit);
            // KnifeVoid's full set ends this method on an item boundary, unlike the other four
            // methods, which end part-way through an item.
            d.Add("GearItem.KnifeVoid\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeVoid\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeVoid\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeVoid\nSwayDegrees", -1f);
            d.Add("GearItem.KnifeVoid\nSwayMultiplier", 1f);
            d.Add("GearItem.KnifeVoid\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.KnifeVoid\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.KnifeVoid\nFollowBedroll", GearSetting.Inherit);
        }

        /// <summary>
        /// Adds 50 entries to d: full sets for KnifeWood, MaceBronze and the four MaceEldner items,
        /// plus MaceGold's first two properties. The duplicate-key and null rules are the same as
        /// in the other methods.
        /// </summary>
        private static void Section1350(Dictionary<string, object> d)
        {
            d.Add("GearItem.KnifeWood\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeWood\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeWood\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeWood\nSwayDegrees", -1f);
            d.Add("GearItem.KnifeWood\nSwayMultiplier", 1f);
            d.Add("GearItem.KnifeWood\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.KnifeWood\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.KnifeWood\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.MaceBronze\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.MaceBronze\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.MaceBronze\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.MaceBronze\nSwayDegrees", -1f);
            d.Add("GearItem.MaceBronze\nSwayMultiplier", 1f);
            d.Add("GearItem.MaceBronze\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.MaceBronze\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.MaceBronze\nFollowBedroll", GearSetting.Inherit);
            // The MaceEldner family departs from the zero pattern. It has small positive Offset x
            // values (0.03 for the plain one, 0.04 for the Blood and Lightning ones), a negative
            // SwayPivotOffset x and an Angles z of 3.
            d.Add("GearItem.MaceEldner\nOffset", new Vector3(0.03f, 0f, 0f));
            d.Add("GearItem.MaceEldner\nSwayPivotOffset", new Vector3(-0.04f, 0f, 0f));
            d.Add("GearItem.MaceEldner\nAngles", new Vector3(0f, 0f, 3f));
            d.Add("GearItem.MaceEldner\nSwayDegrees", -1f);
            d.Add("GearItem.MaceEldner\nSwayMultiplier", 1f);
            d.Add("GearItem.MaceEldner\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.MaceEldner\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.MaceEldner\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.MaceEldnerBlood\nOffset", new Vector3(0.04f, 0f, 0f));
            d.Add("GearItem.MaceEldnerBlood\nSwayPivotOffset", new Vector3(-0.04f, 0f, 0f));
            d.Add("GearItem.MaceEldnerBlood\nAngles", new Vector3(0f, 0f, 3f));
            d.Add("GearItem.MaceEldnerBlood\nSwayDegrees", -1f);
            d.Add("GearItem.MaceEldnerBlood\nSwayMultiplier", 1f);
            d.Add("GearItem.MaceEldnerBlood\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.MaceEldnerBlood\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.MaceEldnerBlood\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.MaceEldnerLightning\nOffset", new Vector3(0.04f, 0f, 0f));
            // MaceEldnerLightning differs from MaceEldnerBlood only in SwayPivotOffset, which is
            // (-0.03, 0.02, 0) here against (-0.04, 0, 0).
            d.Add("GearItem.MaceEldnerLightning\nSwayPivotOffset", new Vector3(-0.03f, 0.02f, 0f));
            d.Add("GearItem.MaceEldnerLightning\nAngles", new Vector3(0f, 0f, 3f));
            d.Add("GearItem.MaceEldnerLightning\nSwayDegrees", -1f);
            d.Add("GearItem.MaceEldnerLightning\nSwayMultiplier", 1f);
            d.Add("GearItem.MaceEldnerLightning\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.MaceEldnerLightning\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.MaceEldnerLightning\nFollowBedroll", GearSetting.Inherit);
            // The float literals are stored exactly as written. Rounding 0.060999997f to 0.061f,
            // for example, could yield a different float and change the stored default.
            d.Add("GearItem.MaceEldnerNature\nOffset", new Vector3(0.060999997f, -0.17f, 0.0020000003f));
            d.Add("GearItem.MaceEldnerNature\nSwayPivotOffset", new Vector3(-0.059999995f, 0.18f, -0.02f));
            d.Add("GearItem.MaceEldnerNature\nAngles", new Vector3(0f, -6f, 1f));
            d.Add("GearItem.MaceEldnerNature\nSwayDegrees", -1f);
            d.Add("GearItem.MaceEldnerNature\nSwayMultiplier", 1f);
            d.Add("GearItem.MaceEldnerNature\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.MaceEldnerNature\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.MaceEldnerNature\nFollowBedroll", GearSetting.Inherit);
            // Only Offset and SwayPivotOffset for MaceGold are added here. Its other six
            // properties are added at the start of Section1400.
            d.Add("GearItem.MaceGold\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.MaceGold\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        }

        /// <summary>
        /// Adds 50 entries to d: MaceGold's remaining six properties, full sets for
        /// MaceGold_BloodLightning, MaceGold_FrostFire, MaceIron, MaceNeedle and MaceSilver, and
        /// MaceWood's first four properties.
        /// </summary>
        private static void Section1400(Dictionary<string, object> d)
        {
            // These complete MaceGold, which Section1350 starts with Offset and SwayPivotOffset.
            d.Add("GearItem.MaceGold\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.MaceGold\nSwayDegrees", -1f);
            d.Add("GearItem.MaceGold\nSwayMultiplier", 1f);
            d.Add("GearItem.MaceGold\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.MaceGold\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.MaceGold\nFollowBedroll", GearSetting.Inherit);
            // Both MaceGold variants below carry a negative Offset y and a roughly opposite
            // positive SwayPivotOffset y: -0.14 against 0.13 here, and -0.15 against 0.15 for
            // FrostFire. Their other properties stay at the common pattern.
            d.Add("GearItem.MaceGold_BloodLightning\nOffset", new Vector3(0f, -0.13999999f, 0f));
            d.Add("GearItem.MaceGold_BloodLightning\nSwayPivotOffset", new Vector3(0.01f, 0.12999998f, -0.059999995f));
            d.Add("GearItem.MaceGold_BloodLightning\nAngles", new Vector3(5f, -54f, -5f));
            d.Add("GearItem.MaceGold_BloodLightning\nSwayDegrees", -1f);
            d.Add("GearItem.MaceGold_BloodLightning\nSwayMultiplier", 1f);
            d.Add("GearItem.MaceGold_BloodLightning\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.MaceGold_BloodLightning\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.MaceGold_BloodLightning\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.MaceGold_FrostFire\nOffset", new Vector3(0f, -0.14999999f, 0f));
            d.Add("GearItem.MaceGold_FrostFire\nSwayPivotOffset", new Vector3(0f, 0.14999999f, -0.01f));
            d.Add("GearItem.MaceGold_FrostFire\nAngles", new Vector3(9f, -75f, -10f));
            d.Add("GearItem.MaceGold_FrostFire\nSwayDegrees", -1f);
            d.Add("GearItem.MaceGold_FrostFire\nSwayMultiplier", 1f);
            d.Add("GearItem.MaceGold_FrostFire\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.MaceGold_FrostFire\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.MaceGold_FrostFire\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.MaceIron\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.MaceIron\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.MaceIron\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.MaceIron\nSwayDegrees", -1f);
            d.Add("GearItem.MaceIron\nSwayMultiplier", 1f);
            d.Add("GearItem.MaceIron\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.MaceIron\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.MaceIron\nFollowBedroll", GearSetting.Inherit);
            // MaceNeedle and MaceSilver follow the same opposite-sign pairing with larger values,
            // for example Offset y 0.40000004 with SwayPivotOffset y -0.40999997. Editing one
            // value of a pair alone changes their sum.
            d.Add("GearItem.MaceNeedle\nOffset", new Vector3(-0.05f, 0.40000004f, 0f));
            d.Add("GearItem.MaceNeedle\nSwayPivotOffset", new Vector3(0.09f, -0.40999997f, 0f));
            d.Add("GearItem.MaceNeedle\nAngles", new Vector3(0f, 0f, 4f));
            d.Add("GearItem.MaceNeedle\nSwayDegrees", -1f);
            d.Add("GearItem.MaceNeedle\nSwayMultiplier", 1f);
            d.Add("GearItem.MaceNeedle\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.MaceNeedle\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.MaceNeedle\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.MaceSilver\nOffset", new Vector3(-0.02f, 0.33700016f, -0.083f));
            d.Add("GearItem.MaceSilver\nSwayPivotOffset", new Vector3(0.08999999f, -0.3899999f, 0f));
            d.Add("GearItem.MaceSilver\nAngles", new Vector3(8f, -53f, 0f));
            d.Add("GearItem.MaceSilver\nSwayDegrees", -1f);
            d.Add("GearItem.MaceSilver\nSwayMultiplier", 1f);
            d.Add("GearItem.MaceSilver\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.MaceSilver\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.MaceSilver\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.MaceWood\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.MaceWood\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.MaceWood\nAngles", new Vector3(0f, 0f, 0f));
            // MaceWood stops after SwayDegrees in this method. SwayMultiplier, FixedMount,
            // PreventClipping and FollowBedroll are added at the start of Section1450.
            d.Add("GearItem.MaceWood\nSwayDegrees", -1f);
        }

        /// <summary>
        /// Adds 50 entries to d: MaceWood's last four properties, full sets for
        /// OctoArsenal_BeardedAxe, OctoArsenal_BerserkerAxes with its .Left and .Right keys, and
        /// OctoArsenal_Bow, plus the first six properties of OctoArsenal_DaneAxe.
        /// </summary>
        private static void Section1450(Dictionary<string, object> d)
        {
            // These four complete MaceWood, which Section1400 starts.
            d.Add("GearItem.MaceWood\nSwayMultiplier", 1f);
            d.Add("GearItem.MaceWood\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.MaceWood\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.MaceWood\nFollowBedroll", GearSetting.Inherit);
            // BeardedAxe has the largest offsets in the file, with Offset y -0.5500001 and
            // SwayPivotOffset y 0.7000001, and Angles of (0, 85, 170).
            d.Add("GearItem.OctoArsenal_BeardedAxe\nOffset", new Vector3(0.08899998f, -0.5500001f, 0f));
            d.Add("GearItem.OctoArsenal_BeardedAxe\nSwayPivotOffset", new Vector3(-0.1f, 0.7000001f, 0f));
            d.Add("GearItem.OctoArsenal_BeardedAxe\nAngles", new Vector3(0f, 85f, 170f));
            d.Add("GearItem.OctoArsenal_BeardedAxe\nSwayDegrees", -1f);
            d.Add("GearItem.OctoArsenal_BeardedAxe\nSwayMultiplier", 1f);
            d.Add("GearItem.OctoArsenal_BeardedAxe\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.OctoArsenal_BeardedAxe\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.OctoArsenal_BeardedAxe\nFollowBedroll", GearSetting.Inherit);
            // BerserkerAxes has base, .Left and .Right keys like KnifeSkollAndHati, but all three
            // sets here hold the plain zero/Inherit pattern.
            d.Add("GearItem.OctoArsenal_BerserkerAxes\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_BerserkerAxes\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_BerserkerAxes\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_BerserkerAxes\nSwayDegrees", -1f);
            d.Add("GearItem.OctoArsenal_BerserkerAxes\nSwayMultiplier", 1f);
            d.Add("GearItem.OctoArsenal_BerserkerAxes\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.OctoArsenal_BerserkerAxes\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.OctoArsenal_BerserkerAxes\nFollowBedroll", GearSetting.Inherit);
            // The .Left and .Right sets are added even though their values match the base. Lookups
            // by the suffixed key find their own entries rather than needing the base key.
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Left\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Left\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Left\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Left\nSwayDegrees", -1f);
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Left\nSwayMultiplier", 1f);
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Left\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Left\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Left\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Right\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Right\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Right\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Right\nSwayDegrees", -1f);
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Right\nSwayMultiplier", 1f);
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Right\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Right\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.OctoArsenal_BerserkerAxes.Right\nFollowBedroll", GearSetting.Inherit);
            // Bow differs from the pattern only in Offset x -0.01 and Angles x -4.
            d.Add("GearItem.OctoArsenal_Bow\nOffset", new Vector3(-0.01f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_Bow\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_Bow\nAngles", new Vector3(-4f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_Bow\nSwayDegrees", -1f);
            d.Add("GearItem.OctoArsenal_Bow\nSwayMultiplier", 1f);
            d.Add("GearItem.OctoArsenal_Bow\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.OctoArsenal_Bow\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.OctoArsenal_Bow\nFollowBedroll", GearSetting.Inherit);
            // Only six of DaneAxe's properties are added here. PreventClipping and FollowBedroll
            // are not added by this method, so a lookup of either key after only this call finds
            // nothing.
            d.Add("GearItem.OctoArsenal_DaneAxe\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_DaneAxe\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_DaneAxe\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.OctoArsenal_DaneAxe\nSwayDegrees", -1f);
            d.Add("GearItem.OctoArsenal_DaneAxe\nSwayMultiplier", 1f);
            // FixedMount is this method's 50th and final entry.
            d.Add("GearItem.OctoArsenal_DaneAxe\nFixedMount", GearSetting.Inherit);
        }
    }
}
