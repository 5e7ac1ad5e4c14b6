/*
 * Fills a dictionary the caller passes in with default gear settings, one entry per item and
 * setting, keyed as the item name, a newline, then the setting name. Five private methods each add
 * exactly 50 entries with Dictionary.Add. Running any of them twice on the same dictionary, or
 * adding a key another method already added, throws ArgumentException. Some items have their eight
 * settings split across two consecutive methods, so those items are complete only once both
 * methods have run. Values are boxed as object and keep their literal types: Vector3 for the three
 * vector settings, float for the two sway numbers and the GearSetting enum for the three switches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack;

/// <summary>
/// <para>Ships with our factory defaults.</para>
/// </summary>
internal static partial class BakedDefaults
{
    /// <summary>
    /// Adds 50 entries: the tail of BattleaxeGold_BloodLightning, then BattleaxeGold_FrostFire,
    /// BattleaxeSkullSplittur with its .Left and .Right entries, Bow and BowAshlands. The
    /// dictionary must be non-null and must not already hold any of these keys. Add throws on a
    /// duplicate, and the entries added before the throw stay in the dictionary.
    /// </summary>
    private static void Section500(Dictionary<string, object> d)
    {
        // Starts partway through BattleaxeGold_BloodLightning, so only its PreventClipping and
        // FollowBedroll keys are set in this method. PreventClipping here is Disabled rather than
        // the Inherit that most items in this file use.
        d.Add("GearItem.BattleaxeGold_BloodLightning\nPreventClipping", GearSetting.Disabled);
        d.Add("GearItem.BattleaxeGold_BloodLightning\nFollowBedroll", GearSetting.Inherit);
        // Literals such as 0.90000015f and -0.080000006f are exact float values. For example,
        // 0.90000015f is not equal to 0.9f, so tidying these digits can shift the stored vector
        // slightly.
        d.Add("GearItem.BattleaxeGold_FrostFire\nOffset", new Vector3(-0.15f, 0.90000015f, -0.080000006f));
        // FrostFire is the only item in this file with a non-zero SwayPivotOffset; its y of
        // -0.80000013 has the opposite sign to its Offset y of 0.90000015.
        d.Add("GearItem.BattleaxeGold_FrostFire\nSwayPivotOffset", new Vector3(0.11f, -0.80000013f, 0.049999997f));
        // One of two items in this file with non-zero Angles, here 180 on x and -20 on z; the
        // other is BowDraugrFang.
        d.Add("GearItem.BattleaxeGold_FrostFire\nAngles", new Vector3(180f, 0f, -20f));
        // Every item in this file gets -1f for SwayDegrees and 1f for SwayMultiplier. The f suffix
        // matters because the value is boxed as object. Unboxing with (float) needs a boxed float,
        // so a plain -1 would box an int and make that cast throw InvalidCastException.
        d.Add("GearItem.BattleaxeGold_FrostFire\nSwayDegrees", -1f);
        d.Add("GearItem.BattleaxeGold_FrostFire\nSwayMultiplier", 1f);
        d.Add("GearItem.BattleaxeGold_FrostFire\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.BattleaxeGold_FrostFire\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.BattleaxeGold_FrostFire\nFollowBedroll", GearSetting.Inherit);
        // Offset is (0.01, 0, 0), a small x shift, while the .Left and .Right entries below keep
        // all-zero vectors.
        d.Add("GearItem.BattleaxeSkullSplittur\nOffset", new Vector3(0.01f, 0f, 0f));
        d.Add("GearItem.BattleaxeSkullSplittur\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BattleaxeSkullSplittur\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BattleaxeSkullSplittur\nSwayDegrees", -1f);
        d.Add("GearItem.BattleaxeSkullSplittur\nSwayMultiplier", 1f);
        d.Add("GearItem.BattleaxeSkullSplittur\nFixedMount", GearSetting.Inherit);
        // Disabled only for the base item; the .Left and .Right entries below use Inherit for the
        // same setting.
        d.Add("GearItem.BattleaxeSkullSplittur\nPreventClipping", GearSetting.Disabled);
        d.Add("GearItem.BattleaxeSkullSplittur\nFollowBedroll", GearSetting.Inherit);
        // The .Left suffix belongs to the item part of the key. Because the setting name follows a
        // newline, dots inside item names never blur the boundary, as long as no item name
        // contains a newline.
        d.Add("GearItem.BattleaxeSkullSplittur.Left\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BattleaxeSkullSplittur.Left\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BattleaxeSkullSplittur.Left\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BattleaxeSkullSplittur.Left\nSwayDegrees", -1f);
        d.Add("GearItem.BattleaxeSkullSplittur.Left\nSwayMultiplier", 1f);
        d.Add("GearItem.BattleaxeSkullSplittur.Left\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.BattleaxeSkullSplittur.Left\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.BattleaxeSkullSplittur.Left\nFollowBedroll", GearSetting.Inherit);
        // Same eight settings and values as the .Left entry above, differing only in the item part
        // of the key.
        d.Add("GearItem.BattleaxeSkullSplittur.Right\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BattleaxeSkullSplittur.Right\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BattleaxeSkullSplittur.Right\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BattleaxeSkullSplittur.Right\nSwayDegrees", -1f);
        d.Add("GearItem.BattleaxeSkullSplittur.Right\nSwayMultiplier", 1f);
        d.Add("GearItem.BattleaxeSkullSplittur.Right\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.BattleaxeSkullSplittur.Right\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.BattleaxeSkullSplittur.Right\nFollowBedroll", GearSetting.Inherit);
        // From Bow to the end of this method, every vector is (0, 0, 0) and every switch is
        // Inherit, so these items differ only in their names.
        d.Add("GearItem.Bow\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.Bow\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.Bow\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.Bow\nSwayDegrees", -1f);
        d.Add("GearItem.Bow\nSwayMultiplier", 1f);
        d.Add("GearItem.Bow\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.Bow\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.Bow\nFollowBedroll", GearSetting.Inherit);
        d.Add("GearItem.BowAshlands\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowAshlands\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowAshlands\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowAshlands\nSwayDegrees", -1f);
        d.Add("GearItem.BowAshlands\nSwayMultiplier", 1f);
        d.Add("GearItem.BowAshlands\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.BowAshlands\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.BowAshlands\nFollowBedroll", GearSetting.Inherit);
    }

    /// <summary>
    /// Adds 50 entries: the three BowAshlands variants, BowDraugrFang, BowFineWood, BowGold and the
    /// first two settings of BowGold_BloodLightning. The same duplicate-key rule as in Section500
    /// applies, including for keys added by the other four methods.
    /// </summary>
    private static void Section550(Dictionary<string, object> d)
    {
        // BowAshlandsBlood and BowAshlandsStorm shift x by -0.06999999f, and BowAshlandsRoot by
        // -0.049999997f. These literals sit about one float step from -0.07f and -0.05f, so they
        // are not interchangeable with the rounder forms.
        d.Add("GearItem.BowAshlandsBlood\nOffset", new Vector3(-0.06999999f, 0f, 0f));
        d.Add("GearItem.BowAshlandsBlood\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowAshlandsBlood\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowAshlandsBlood\nSwayDegrees", -1f);
        d.Add("GearItem.BowAshlandsBlood\nSwayMultiplier", 1f);
        d.Add("GearItem.BowAshlandsBlood\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.BowAshlandsBlood\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.BowAshlandsBlood\nFollowBedroll", GearSetting.Inherit);
        d.Add("GearItem.BowAshlandsRoot\nOffset", new Vector3(-0.049999997f, 0f, 0f));
        d.Add("GearItem.BowAshlandsRoot\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowAshlandsRoot\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowAshlandsRoot\nSwayDegrees", -1f);
        d.Add("GearItem.BowAshlandsRoot\nSwayMultiplier", 1f);
        d.Add("GearItem.BowAshlandsRoot\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.BowAshlandsRoot\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.BowAshlandsRoot\nFollowBedroll", GearSetting.Inherit);
        d.Add("GearItem.BowAshlandsStorm\nOffset", new Vector3(-0.06999999f, 0f, 0f));
        d.Add("GearItem.BowAshlandsStorm\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowAshlandsStorm\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowAshlandsStorm\nSwayDegrees", -1f);
        d.Add("GearItem.BowAshlandsStorm\nSwayMultiplier", 1f);
        d.Add("GearItem.BowAshlandsStorm\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.BowAshlandsStorm\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.BowAshlandsStorm\nFollowBedroll", GearSetting.Inherit);
        d.Add("GearItem.BowDraugrFang\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowDraugrFang\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        // The only bow here with non-zero Angles, (-30, 180, -18), while its Offset and
        // SwayPivotOffset stay zero.
        d.Add("GearItem.BowDraugrFang\nAngles", new Vector3(-30f, 180f, -18f));
        d.Add("GearItem.BowDraugrFang\nSwayDegrees", -1f);
        d.Add("GearItem.BowDraugrFang\nSwayMultiplier", 1f);
        d.Add("GearItem.BowDraugrFang\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.BowDraugrFang\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.BowDraugrFang\nFollowBedroll", GearSetting.Inherit);
        // BowFineWood and BowGold carry the same all-zero vectors and Inherit switches as the
        // other plain bows.
        d.Add("GearItem.BowFineWood\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowFineWood\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowFineWood\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowFineWood\nSwayDegrees", -1f);
        d.Add("GearItem.BowFineWood\nSwayMultiplier", 1f);
        d.Add("GearItem.BowFineWood\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.BowFineWood\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.BowFineWood\nFollowBedroll", GearSetting.Inherit);
        d.Add("GearItem.BowGold\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowGold\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowGold\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowGold\nSwayDegrees", -1f);
        d.Add("GearItem.BowGold\nSwayMultiplier", 1f);
        d.Add("GearItem.BowGold\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.BowGold\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.BowGold\nFollowBedroll", GearSetting.Inherit);
        // Only Offset and SwayPivotOffset of BowGold_BloodLightning are added here; its other six
        // settings are added at the start of Section600. Both methods must run for the item to be
        // complete.
        d.Add("GearItem.BowGold_BloodLightning\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowGold_BloodLightning\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
    }

    /// <summary>
    /// Adds 50 entries: the remaining six settings of BowGold_BloodLightning, then
    /// BowGold_FrostFire, BowHuntsman, BowSpineSnap, charred_bow, charred_bow_Fader and the first
    /// four settings of charred_bow_volley. Every vector added here is (0, 0, 0) and every switch
    /// is Inherit.
    /// </summary>
    private static void Section600(Dictionary<string, object> d)
    {
        d.Add("GearItem.BowGold_BloodLightning\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowGold_BloodLightning\nSwayDegrees", -1f);
        d.Add("GearItem.BowGold_BloodLightning\nSwayMultiplier", 1f);
        d.Add("GearItem.BowGold_BloodLightning\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.BowGold_BloodLightning\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.BowGold_BloodLightning\nFollowBedroll", GearSetting.Inherit);
        d.Add("GearItem.BowGold_FrostFire\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowGold_FrostFire\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowGold_FrostFire\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowGold_FrostFire\nSwayDegrees", -1f);
        d.Add("GearItem.BowGold_FrostFire\nSwayMultiplier", 1f);
        d.Add("GearItem.BowGold_FrostFire\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.BowGold_FrostFire\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.BowGold_FrostFire\nFollowBedroll", GearSetting.Inherit);
        // BowHuntsman and BowSpineSnap follow the BowGold variants because items appear in ordinal
        // string order, where '_' sorts after uppercase letters.
        d.Add("GearItem.BowHuntsman\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowHuntsman\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowHuntsman\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowHuntsman\nSwayDegrees", -1f);
        d.Add("GearItem.BowHuntsman\nSwayMultiplier", 1f);
        d.Add("GearItem.BowHuntsman\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.BowHuntsman\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.BowHuntsman\nFollowBedroll", GearSetting.Inherit);
        d.Add("GearItem.BowSpineSnap\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowSpineSnap\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowSpineSnap\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.BowSpineSnap\nSwayDegrees", -1f);
        d.Add("GearItem.BowSpineSnap\nSwayMultiplier", 1f);
        d.Add("GearItem.BowSpineSnap\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.BowSpineSnap\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.BowSpineSnap\nFollowBedroll", GearSetting.Inherit);
        // The lowercase charred_ names follow BowSpineSnap rather than sitting beside Bow, since
        // ordinal order puts every uppercase letter before every lowercase one.
        d.Add("GearItem.charred_bow\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_bow\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_bow\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_bow\nSwayDegrees", -1f);
        d.Add("GearItem.charred_bow\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_bow\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.charred_bow\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_bow\nFollowBedroll", GearSetting.Inherit);
        // The _Fader item is a separate key prefix with its own eight settings; nothing here links
        // its values to charred_bow.
        d.Add("GearItem.charred_bow_Fader\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_bow_Fader\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_bow_Fader\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_bow_Fader\nSwayDegrees", -1f);
        d.Add("GearItem.charred_bow_Fader\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_bow_Fader\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.charred_bow_Fader\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_bow_Fader\nFollowBedroll", GearSetting.Inherit);
        // charred_bow_volley stops after SwayDegrees in this method. Its SwayMultiplier,
        // FixedMount, PreventClipping and FollowBedroll are added at the top of Section650.
        d.Add("GearItem.charred_bow_volley\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_bow_volley\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_bow_volley\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_bow_volley\nSwayDegrees", -1f);
    }

    /// <summary>
    /// Adds 50 entries: the last four settings of charred_bow_volley, then
    /// charred_bow_volley_Fader, the four charred_dyrnwyn_greatsword variants and the first six
    /// settings of charred_fader_greatsword_feint. All of them use zero vectors, -1f and 1f sway
    /// values and Inherit switches.
    /// </summary>
    private static void Section650(Dictionary<string, object> d)
    {
        d.Add("GearItem.charred_bow_volley\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_bow_volley\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.charred_bow_volley\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_bow_volley\nFollowBedroll", GearSetting.Inherit);
        d.Add("GearItem.charred_bow_volley_Fader\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_bow_volley_Fader\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_bow_volley_Fader\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_bow_volley_Fader\nSwayDegrees", -1f);
        d.Add("GearItem.charred_bow_volley_Fader\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_bow_volley_Fader\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.charred_bow_volley_Fader\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_bow_volley_Fader\nFollowBedroll", GearSetting.Inherit);
        // Each charred_dyrnwyn_greatsword variant (feint, swing, thrust, thrustfeint) gets its own
        // full block of eight settings, listed in that order.
        d.Add("GearItem.charred_dyrnwyn_greatsword_feint\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_dyrnwyn_greatsword_feint\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_dyrnwyn_greatsword_feint\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_dyrnwyn_greatsword_feint\nSwayDegrees", -1f);
        d.Add("GearItem.charred_dyrnwyn_greatsword_feint\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_dyrnwyn_greatsword_feint\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.charred_dyrnwyn_greatsword_feint\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_dyrnwyn_greatsword_feint\nFollowBedroll", GearSetting.Inherit);
        // Swing follows feint because ordinal order compares the first differing character, 'f'
        // before 's', and thrust before thrustfeint because a prefix sorts first.
        d.Add("GearItem.charred_dyrnwyn_greatsword_swing\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_dyrnwyn_greatsword_swing\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_dyrnwyn_greatsword_swing\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_dyrnwyn_greatsword_swing\nSwayDegrees", -1f);
        d.Add("GearItem.charred_dyrnwyn_greatsword_swing\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_dyrnwyn_greatsword_swing\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.charred_dyrnwyn_greatsword_swing\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_dyrnwyn_greatsword_swing\nFollowBedroll", GearSetting.Inherit);
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrust\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrust\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrust\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrust\nSwayDegrees", -1f);
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrust\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrust\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrust\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrust\nFollowBedroll", GearSetting.Inherit);
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrustfeint\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrustfeint\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrustfeint\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrustfeint\nSwayDegrees", -1f);
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrustfeint\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrustfeint\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrustfeint\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_dyrnwyn_greatsword_thrustfeint\nFollowBedroll", GearSetting.Inherit);
        // charred_fader_greatsword_feint runs through FixedMount here; its PreventClipping and
        // FollowBedroll are added at the top of Section700.
        d.Add("GearItem.charred_fader_greatsword_feint\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_fader_greatsword_feint\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_fader_greatsword_feint\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_fader_greatsword_feint\nSwayDegrees", -1f);
        d.Add("GearItem.charred_fader_greatsword_feint\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_fader_greatsword_feint\nFixedMount", GearSetting.Inherit);
    }

    /// <summary>
    /// Adds the final 50 entries: the last two settings of charred_fader_greatsword_feint, the
    /// other three charred_fader_greatsword variants, and the charred_greatsword feint, swing and
    /// thrust variants. Every value follows the same all-zero, -1f, 1f, Inherit pattern as in
    /// Section650.
    /// </summary>
    private static void Section700(Dictionary<string, object> d)
    {
        // These two keys complete charred_fader_greatsword_feint, whose first six settings come
        // from Section650.
        d.Add("GearItem.charred_fader_greatsword_feint\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_fader_greatsword_feint\nFollowBedroll", GearSetting.Inherit);
        d.Add("GearItem.charred_fader_greatsword_swing\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_fader_greatsword_swing\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_fader_greatsword_swing\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_fader_greatsword_swing\nSwayDegrees", -1f);
        d.Add("GearItem.charred_fader_greatsword_swing\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_fader_greatsword_swing\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.charred_fader_greatsword_swing\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_fader_greatsword_swing\nFollowBedroll", GearSetting.Inherit);
        // The fader greatsword variants mirror the dyrnwyn set key for key, with identical values.
        d.Add("GearItem.charred_fader_greatsword_thrust\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_fader_greatsword_thrust\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_fader_greatsword_thrust\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_fader_greatsword_thrust\nSwayDegrees", -1f);
        d.Add("GearItem.charred_fader_greatsword_thrust\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_fader_greatsword_thrust\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.charred_fader_greatsword_thrust\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_fader_greatsword_thrust\nFollowBedroll", GearSetting.Inherit);
        d.Add("GearItem.charred_fader_greatsword_thrustfeint\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_fader_greatsword_thrustfeint\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_fader_greatsword_thrustfeint\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_fader_greatsword_thrustfeint\nSwayDegrees", -1f);
        d.Add("GearItem.charred_fader_greatsword_thrustfeint\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_fader_greatsword_thrustfeint\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.charred_fader_greatsword_thrustfeint\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_fader_greatsword_thrustfeint\nFollowBedroll", GearSetting.Inherit);
        // In this method the charred_greatsword family has feint, swing and thrust entries; no
        // charred_greatsword_thrustfeint key is added here.
        d.Add("GearItem.charred_greatsword_feint\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_greatsword_feint\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_greatsword_feint\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_greatsword_feint\nSwayDegrees", -1f);
        d.Add("GearItem.charred_greatsword_feint\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_greatsword_feint\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.charred_greatsword_feint\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_greatsword_feint\nFollowBedroll", GearSetting.Inherit);
        // Same eight setting names in the same order as every other item, so any item's block can
        // be checked by counting eight consecutive Add calls.
        d.Add("GearItem.charred_greatsword_swing\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_greatsword_swing\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_greatsword_swing\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_greatsword_swing\nSwayDegrees", -1f);
        d.Add("GearItem.charred_greatsword_swing\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_greatsword_swing\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.charred_greatsword_swing\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_greatsword_swing\nFollowBedroll", GearSetting.Inherit);
        // With this block the five methods have added 250 entries in all, provided each ran once
        // and none stopped on a duplicate key.
        d.Add("GearItem.charred_greatsword_thrust\nOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_greatsword_thrust\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_greatsword_thrust\nAngles", new Vector3(0f, 0f, 0f));
        d.Add("GearItem.charred_greatsword_thrust\nSwayDegrees", -1f);
        d.Add("GearItem.charred_greatsword_thrust\nSwayMultiplier", 1f);
        d.Add("GearItem.charred_greatsword_thrust\nFixedMount", GearSetting.Inherit);
        d.Add("GearItem.charred_greatsword_thrust\nPreventClipping", GearSetting.Inherit);
        d.Add("GearItem.charred_greatsword_thrust\nFollowBedroll", GearSetting.Inherit);
    }
}
