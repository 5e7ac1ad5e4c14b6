/*
 * Fills a caller-supplied Dictionary<string, object> with fixed default values, one entry per item
 * and setting, keyed by an item name, a newline, then a setting name. Each of the five methods
 * appends exactly 50 entries through Dictionary.Add and never reads or removes anything, so the
 * only state they share is the dictionary passed in. Every item carries eight settings: three
 * Vector3 values (Offset, SwayPivotOffset, Angles), two floats (SwayDegrees, SwayMultiplier) and
 * three GearSetting values (FixedMount, PreventClipping, FollowBedroll). Since 50 is not a
 * multiple of eight, one item's entries can run across two consecutive methods. Add throws
 * ArgumentException on a key already present, so each key may be added only once to a given
 * dictionary.
 */
using BepInEx.Logging;
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack
{
    internal static partial class BakedDefaults
    {
        /// <summary>
        /// Appends 50 entries to d in a fixed order. The method opens partway through the
        /// Axe1h_JotunWarrior 1 entries and ends partway through AxeBerzerkrBlood.Left. If d
        /// already holds any of these keys, Add throws at that line, and the entries added before
        /// it stay in d.
        /// </summary>
        private static void Section250(Dictionary<string, object> d)
        {
            // Keys are split by the newline. For example, "GearItem.Axe1h_JotunWarrior
            // 1\nSwayMultiplier" splits into "GearItem.Axe1h_JotunWarrior 1" and "SwayMultiplier".
            // The space and the trailing 1 are part of the item name. The default string comparer
            // is ordinal and case-sensitive, so a lookup must reproduce the key exactly, including
            // the space.
            d.Add("GearItem.Axe1h_JotunWarrior 1\nSwayMultiplier", 1f);
            // The GearSetting enum value is boxed into object. A reader must unbox it as
            // GearSetting, or as its exact underlying type, to get it back.
            d.Add("GearItem.Axe1h_JotunWarrior 1\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.Axe1h_JotunWarrior 1\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.Axe1h_JotunWarrior 1\nFollowBedroll", GearSetting.Inherit);
            // Vector3 is a struct, so it is boxed into a separate object per entry. Unboxing needs
            // the exact type Vector3. Casting the object to any other type throws
            // InvalidCastException.
            d.Add("GearItem.Axe2h_JotunWarrior\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Axe2h_JotunWarrior\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Axe2h_JotunWarrior\nAngles", new Vector3(0f, 0f, 0f));
            // The literal -1f makes this a boxed float. Unboxing it as double or int throws
            // InvalidCastException, so readers must cast to float first. Every SwayDegrees entry
            // in these methods is -1f, and every SwayMultiplier entry is 1f.
            d.Add("GearItem.Axe2h_JotunWarrior\nSwayDegrees", -1f);
            d.Add("GearItem.Axe2h_JotunWarrior\nSwayMultiplier", 1f);
            d.Add("GearItem.Axe2h_JotunWarrior\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.Axe2h_JotunWarrior\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.Axe2h_JotunWarrior\nFollowBedroll", GearSetting.Inherit);
            // The y component is a tiny nonzero float, not zero. Vector3.Equals compares
            // components exactly, so it sees this value as different from Vector3.zero. Unity's ==
            // operator compares the squared length of the difference against a small epsilon, so
            // it reports the two as equal.
            d.Add("GearItem.AxeBerzerkr\nOffset", new Vector3(0f, 0.0000000074505806f, 0f));
            d.Add("GearItem.AxeBerzerkr\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkr\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkr\nSwayDegrees", -1f);
            d.Add("GearItem.AxeBerzerkr\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeBerzerkr\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkr\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkr\nFollowBedroll", GearSetting.Inherit);
            // Names ending in .Left and .Right are separate keys with their own full set of eight
            // settings. Nothing in these methods ties them to the AxeBerzerkr entries above, so
            // changing one leaves the others as they are.
            d.Add("GearItem.AxeBerzerkr.Left\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkr.Left\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkr.Left\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkr.Left\nSwayDegrees", -1f);
            d.Add("GearItem.AxeBerzerkr.Left\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeBerzerkr.Left\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkr.Left\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkr.Left\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkr.Right\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkr.Right\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkr.Right\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkr.Right\nSwayDegrees", -1f);
            d.Add("GearItem.AxeBerzerkr.Right\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeBerzerkr.Right\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkr.Right\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkr.Right\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrBlood\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrBlood\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrBlood\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrBlood\nSwayDegrees", -1f);
            d.Add("GearItem.AxeBerzerkrBlood\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeBerzerkrBlood\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrBlood\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrBlood\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrBlood.Left\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrBlood.Left\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrBlood.Left\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrBlood.Left\nSwayDegrees", -1f);
            d.Add("GearItem.AxeBerzerkrBlood.Left\nSwayMultiplier", 1f);
            // AxeBerzerkrBlood.Left gets only six of its eight settings here. The entry for its
            // last two settings, PreventClipping and FollowBedroll, is added at the start of
            // Section300. That item is complete in d only after both methods have run.
            d.Add("GearItem.AxeBerzerkrBlood.Left\nFixedMount", GearSetting.Inherit);
        }
        /// <summary>
        /// Appends the next 50 entries, continuing the item sequence where Section250 stopped. It
        /// covers the rest of AxeBerzerkrBlood.Left, then the AxeBerzerkrBlood.Right,
        /// AxeBerzerkrLightning, its Left and Right variants, AxeBerzerkrNature and
        /// AxeBerzerkrNature.Left. All of these use zero vectors, -1f, 1f and Inherit.
        /// </summary>
        private static void Section300(Dictionary<string, object> d)
        {
            // This line and the next complete AxeBerzerkrBlood.Left, whose other six settings were
            // added at the end of Section250.
            d.Add("GearItem.AxeBerzerkrBlood.Left\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrBlood.Left\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrBlood.Right\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrBlood.Right\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrBlood.Right\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrBlood.Right\nSwayDegrees", -1f);
            d.Add("GearItem.AxeBerzerkrBlood.Right\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeBerzerkrBlood.Right\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrBlood.Right\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrBlood.Right\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrLightning\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrLightning\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrLightning\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrLightning\nSwayDegrees", -1f);
            d.Add("GearItem.AxeBerzerkrLightning\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeBerzerkrLightning\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrLightning\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrLightning\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrLightning.Left\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrLightning.Left\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrLightning.Left\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrLightning.Left\nSwayDegrees", -1f);
            d.Add("GearItem.AxeBerzerkrLightning.Left\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeBerzerkrLightning.Left\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrLightning.Left\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrLightning.Left\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrLightning.Right\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrLightning.Right\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrLightning.Right\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrLightning.Right\nSwayDegrees", -1f);
            d.Add("GearItem.AxeBerzerkrLightning.Right\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeBerzerkrLightning.Right\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrLightning.Right\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrLightning.Right\nFollowBedroll", GearSetting.Inherit);
            // AxeBerzerkrNature and its .Left variant are complete in this method. The .Right
            // variant starts in Section350.
            d.Add("GearItem.AxeBerzerkrNature\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrNature\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrNature\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrNature\nSwayDegrees", -1f);
            d.Add("GearItem.AxeBerzerkrNature\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeBerzerkrNature\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrNature\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrNature\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrNature.Left\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrNature.Left\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrNature.Left\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrNature.Left\nSwayDegrees", -1f);
            d.Add("GearItem.AxeBerzerkrNature.Left\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeBerzerkrNature.Left\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrNature.Left\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrNature.Left\nFollowBedroll", GearSetting.Inherit);
        }
        /// <summary>
        /// Appends 50 more entries: AxeBerzerkrNature.Right, then a run of one-handed axe names. It
        /// ends after the first two AxeGold_BloodLightning settings, and Section400 supplies the
        /// rest.
        /// </summary>
        private static void Section350(Dictionary<string, object> d)
        {
            d.Add("GearItem.AxeBerzerkrNature.Right\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrNature.Right\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrNature.Right\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBerzerkrNature.Right\nSwayDegrees", -1f);
            d.Add("GearItem.AxeBerzerkrNature.Right\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeBerzerkrNature.Right\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrNature.Right\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeBerzerkrNature.Right\nFollowBedroll", GearSetting.Inherit);
            // Key casing differs between item families, "AxeBlackMetal" here against
            // "BattleaxeBlackmetal" in Section450. Because lookups are case-sensitive, each name
            // must be written exactly as it appears in its key.
            d.Add("GearItem.AxeBlackMetal\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBlackMetal\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBlackMetal\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBlackMetal\nSwayDegrees", -1f);
            d.Add("GearItem.AxeBlackMetal\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeBlackMetal\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeBlackMetal\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeBlackMetal\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeBronze\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBronze\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBronze\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeBronze\nSwayDegrees", -1f);
            d.Add("GearItem.AxeBronze\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeBronze\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeBronze\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeBronze\nFollowBedroll", GearSetting.Inherit);
            // AxeEarly is the only item in this method whose vectors are not all zero. Offset is
            // (-0.2800001, 0.3300001, 0.06999999) and Angles is (0, 73, -6), each boxed as a
            // Vector3 with float components exactly as written.
            d.Add("GearItem.AxeEarly\nOffset", new Vector3(-0.2800001f, 0.3300001f, 0.06999999f));
            d.Add("GearItem.AxeEarly\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeEarly\nAngles", new Vector3(0f, 73f, -6f));
            d.Add("GearItem.AxeEarly\nSwayDegrees", -1f);
            d.Add("GearItem.AxeEarly\nSwayMultiplier", 1f);
            // AxeEarly is also the only item here with non-Inherit GearSetting values: FixedMount
            // is Enabled and PreventClipping is Disabled, while FollowBedroll stays Inherit.
            // Across all five methods, every other GearSetting entry is Inherit except
            // BattleaxeBlackmetal's PreventClipping.
            d.Add("GearItem.AxeEarly\nFixedMount", GearSetting.Enabled);
            d.Add("GearItem.AxeEarly\nPreventClipping", GearSetting.Disabled);
            d.Add("GearItem.AxeEarly\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeFlint\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeFlint\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeFlint\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeFlint\nSwayDegrees", -1f);
            d.Add("GearItem.AxeFlint\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeFlint\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeFlint\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeFlint\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeGold\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeGold\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeGold\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeGold\nSwayDegrees", -1f);
            d.Add("GearItem.AxeGold\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeGold\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeGold\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeGold\nFollowBedroll", GearSetting.Inherit);
            // AxeGold_BloodLightning gets only Offset and SwayPivotOffset here. Its remaining six
            // settings open Section400.
            d.Add("GearItem.AxeGold_BloodLightning\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeGold_BloodLightning\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        }
        /// <summary>
        /// Appends 50 entries: the remainder of AxeGold_BloodLightning, then AxeGold_FrostFire,
        /// AxeIron, AxeJotunBane, AxeStone and AxeStone.Left in full, and the first four settings
        /// of AxeStone.Right. Every value here is a zero vector, -1f, 1f or Inherit.
        /// </summary>
        private static void Section400(Dictionary<string, object> d)
        {
            // Continues AxeGold_BloodLightning from the end of Section350. Its Offset and
            // SwayPivotOffset keys were already added there, so they must not be added again here.
            d.Add("GearItem.AxeGold_BloodLightning\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeGold_BloodLightning\nSwayDegrees", -1f);
            d.Add("GearItem.AxeGold_BloodLightning\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeGold_BloodLightning\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeGold_BloodLightning\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeGold_BloodLightning\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeGold_FrostFire\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeGold_FrostFire\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeGold_FrostFire\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeGold_FrostFire\nSwayDegrees", -1f);
            d.Add("GearItem.AxeGold_FrostFire\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeGold_FrostFire\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeGold_FrostFire\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeGold_FrostFire\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeIron\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeIron\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeIron\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeIron\nSwayDegrees", -1f);
            d.Add("GearItem.AxeIron\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeIron\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeIron\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeIron\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeJotunBane\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeJotunBane\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeJotunBane\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeJotunBane\nSwayDegrees", -1f);
            d.Add("GearItem.AxeJotunBane\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeJotunBane\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeJotunBane\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeJotunBane\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeStone\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeStone\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeStone\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeStone\nSwayDegrees", -1f);
            d.Add("GearItem.AxeStone\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeStone\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeStone\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeStone\nFollowBedroll", GearSetting.Inherit);
            // AxeStone.Left and AxeStone.Right are independent keys from AxeStone. Each carries
            // its own eight settings, with the same values as the base name.
            d.Add("GearItem.AxeStone.Left\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeStone.Left\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeStone.Left\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeStone.Left\nSwayDegrees", -1f);
            d.Add("GearItem.AxeStone.Left\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeStone.Left\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeStone.Left\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeStone.Left\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeStone.Right\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeStone.Right\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeStone.Right\nAngles", new Vector3(0f, 0f, 0f));
            // AxeStone.Right stops after SwayDegrees. Its SwayMultiplier, FixedMount,
            // PreventClipping and FollowBedroll entries open Section450.
            d.Add("GearItem.AxeStone.Right\nSwayDegrees", -1f);
        }
        /// <summary>
        /// Appends the last 50 entries of this group. It first completes AxeStone.Right, then adds
        /// AxeWood and the Battleaxe names. It ends after six settings of
        /// BattleaxeGold_BloodLightning, with FixedMount as the final key added.
        /// </summary>
        private static void Section450(Dictionary<string, object> d)
        {
            // These four lines complete AxeStone.Right, whose first four settings were added at
            // the end of Section400.
            d.Add("GearItem.AxeStone.Right\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeStone.Right\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeStone.Right\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeStone.Right\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.AxeWood\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeWood\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeWood\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.AxeWood\nSwayDegrees", -1f);
            d.Add("GearItem.AxeWood\nSwayMultiplier", 1f);
            d.Add("GearItem.AxeWood\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.AxeWood\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.AxeWood\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.Battleaxe\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Battleaxe\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Battleaxe\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Battleaxe\nSwayDegrees", -1f);
            d.Add("GearItem.Battleaxe\nSwayMultiplier", 1f);
            d.Add("GearItem.Battleaxe\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.Battleaxe\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.Battleaxe\nFollowBedroll", GearSetting.Inherit);
            // The y offset 0.049999997f is stored as written. It is the float nearest to it, not
            // an exact decimal, so code that compares it with 0.05f or a double value should allow
            // for that difference.
            d.Add("GearItem.BattleaxeBlackmetal\nOffset", new Vector3(0f, 0.049999997f, 0f));
            d.Add("GearItem.BattleaxeBlackmetal\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.BattleaxeBlackmetal\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.BattleaxeBlackmetal\nSwayDegrees", -1f);
            d.Add("GearItem.BattleaxeBlackmetal\nSwayMultiplier", 1f);
            d.Add("GearItem.BattleaxeBlackmetal\nFixedMount", GearSetting.Inherit);
            // This is the one place in this method where a GearSetting is not Inherit.
            // BattleaxeBlackmetal's PreventClipping is Disabled, while its FixedMount and
            // FollowBedroll remain Inherit.
            d.Add("GearItem.BattleaxeBlackmetal\nPreventClipping", GearSetting.Disabled);
            d.Add("GearItem.BattleaxeBlackmetal\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.BattleaxeCrystal\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.BattleaxeCrystal\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.BattleaxeCrystal\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.BattleaxeCrystal\nSwayDegrees", -1f);
            d.Add("GearItem.BattleaxeCrystal\nSwayMultiplier", 1f);
            d.Add("GearItem.BattleaxeCrystal\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.BattleaxeCrystal\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.BattleaxeCrystal\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.BattleaxeGold\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.BattleaxeGold\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.BattleaxeGold\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.BattleaxeGold\nSwayDegrees", -1f);
            d.Add("GearItem.BattleaxeGold\nSwayMultiplier", 1f);
            d.Add("GearItem.BattleaxeGold\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.BattleaxeGold\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.BattleaxeGold\nFollowBedroll", GearSetting.Inherit);
            // BattleaxeGold_BloodLightning has nonzero values in all three vectors. Offset is
            // (-0.17000002, 1.0500001, -0.03) and SwayPivotOffset is (0.13, -0.9500001, 0.01), so
            // the two are close to opposite in y.
            d.Add("GearItem.BattleaxeGold_BloodLightning\nOffset", new Vector3(-0.17000002f, 1.0500001f, -0.03f));
            d.Add("GearItem.BattleaxeGold_BloodLightning\nSwayPivotOffset", new Vector3(0.13f, -0.9500001f, 0.01f));
            // The angle values (3, 12, 181) are stored as given. Nothing in these methods wraps or
            // clamps them into any range.
            d.Add("GearItem.BattleaxeGold_BloodLightning\nAngles", new Vector3(3f, 12f, 181f));
            d.Add("GearItem.BattleaxeGold_BloodLightning\nSwayDegrees", -1f);
            d.Add("GearItem.BattleaxeGold_BloodLightning\nSwayMultiplier", 1f);
            // This is the last Add in this method, and it leaves BattleaxeGold_BloodLightning with
            // six of its eight settings in d.
            d.Add("GearItem.BattleaxeGold_BloodLightning\nFixedMount", GearSetting.Inherit);
        }
    }
}
