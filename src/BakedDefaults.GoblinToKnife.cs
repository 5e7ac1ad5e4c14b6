/*
 * Fills a dictionary supplied by the caller with baked default gear settings. Each entry is keyed
 * as "GearItem.<item>", a newline, then the setting name, and holds a boxed Vector3, float or
 * GearSetting. Five private static methods each add fifty entries in a fixed item order. An item's
 * block of eight settings can start in one method and finish in the next, so a split block is
 * whole only after both methods have run against the same dictionary. Every insert uses Add, so
 * each method can run only once per dictionary: a second call throws on its first key, which is
 * already present. Apart from GrapplingHook, every vector is zero, every SwayDegrees is -1 and
 * every SwayMultiplier is 1.
 */
using System.Collections.Generic;
using UnityEngine;
namespace OctoPack
{
    internal static partial class BakedDefaults
    {
        /// <summary>
        /// Adds fifty entries, from the Angles setting of GoblinBruteBros_RageAttack through the
        /// SwayDegrees setting of Hammer. Hammer's last four settings come from Section1050, so
        /// running this method alone leaves Hammer with only Offset, SwayPivotOffset, Angles and
        /// SwayDegrees. The number in each method's name steps by fifty from one section to the
        /// next, matching the fifty entries each adds. The argument d must be non-null and must not
        /// already hold any of these keys, or Add throws.
        /// </summary>
        private static void Section1000(Dictionary<string, object> d)
        {
            // The key joins the item name and the setting name with a newline. Item names already
            // contain a dot and underscores, so the newline is a split point that neither can be
            // mistaken for: "GearItem.Hammer\nOffset" splits into "GearItem.Hammer" and "Offset".
            d.Add("GearItem.GoblinBruteBros_RageAttack\nAngles", new Vector3(0f, 0f, 0f));
            // This is stored as a boxed float, so a reader must unbox it with (float). The f
            // suffix matters: a plain -1 would box an int, and a (float) cast on that object
            // throws InvalidCastException.
            d.Add("GearItem.GoblinBruteBros_RageAttack\nSwayDegrees", -1f);
            d.Add("GearItem.GoblinBruteBros_RageAttack\nSwayMultiplier", 1f);
            // FixedMount, PreventClipping and FollowBedroll are boxed GearSetting enum values and
            // must be unboxed as GearSetting; every one in this file is GearSetting.Inherit.
            d.Add("GearItem.GoblinBruteBros_RageAttack\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.GoblinBruteBros_RageAttack\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.GoblinBruteBros_RageAttack\nFollowBedroll", GearSetting.Inherit);
            // Each item's block follows the same eight-key order: Offset, SwayPivotOffset, Angles,
            // SwayDegrees, SwayMultiplier, FixedMount, PreventClipping, FollowBedroll. Section
            // boundaries fall inside that order, so adding or removing a line shifts where a block
            // is split between methods.
            d.Add("GearItem.GoblinSpear\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSpear\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSpear\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSpear\nSwayDegrees", -1f);
            d.Add("GearItem.GoblinSpear\nSwayMultiplier", 1f);
            d.Add("GearItem.GoblinSpear\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.GoblinSpear\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.GoblinSpear\nFollowBedroll", GearSetting.Inherit);
            // The DeepNorth variant is a separate key prefix with its own eight entries and takes
            // nothing from GoblinSpear, so changing one item's defaults here leaves the other
            // untouched.
            d.Add("GearItem.GoblinSpearDeepNorth\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSpearDeepNorth\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSpearDeepNorth\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSpearDeepNorth\nSwayDegrees", -1f);
            d.Add("GearItem.GoblinSpearDeepNorth\nSwayMultiplier", 1f);
            d.Add("GearItem.GoblinSpearDeepNorth\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.GoblinSpearDeepNorth\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.GoblinSpearDeepNorth\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.GoblinSword\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSword\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSword\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSword\nSwayDegrees", -1f);
            d.Add("GearItem.GoblinSword\nSwayMultiplier", 1f);
            d.Add("GearItem.GoblinSword\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.GoblinSword\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.GoblinSword\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.GoblinSwordDeepNorth\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSwordDeepNorth\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSwordDeepNorth\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSwordDeepNorth\nSwayDegrees", -1f);
            d.Add("GearItem.GoblinSwordDeepNorth\nSwayMultiplier", 1f);
            d.Add("GearItem.GoblinSwordDeepNorth\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.GoblinSwordDeepNorth\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.GoblinSwordDeepNorth\nFollowBedroll", GearSetting.Inherit);
            // GrapplingHook is the only item in this file with a non-zero Offset: each axis moves
            // by 0.04, negative on x and y and positive on z.
            d.Add("GearItem.GrapplingHook\nOffset", new Vector3(-0.04f, -0.04f, 0.04f));
            d.Add("GearItem.GrapplingHook\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            // Angles of (0, -32, -11) are the only non-zero Angles in this file. The rest of the
            // GrapplingHook block keeps the same SwayDegrees, SwayMultiplier and Inherit flags as
            // every other item.
            d.Add("GearItem.GrapplingHook\nAngles", new Vector3(0f, -32f, -11f));
            d.Add("GearItem.GrapplingHook\nSwayDegrees", -1f);
            d.Add("GearItem.GrapplingHook\nSwayMultiplier", 1f);
            d.Add("GearItem.GrapplingHook\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.GrapplingHook\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.GrapplingHook\nFollowBedroll", GearSetting.Inherit);
            // Hammer's block begins here, and this method adds only its first four keys, ending
            // with SwayDegrees.
            d.Add("GearItem.Hammer\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Hammer\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Hammer\nAngles", new Vector3(0f, 0f, 0f));
            // This is the last entry of Section1000; Section1050 continues with Hammer's
            // SwayMultiplier.
            d.Add("GearItem.Hammer\nSwayDegrees", -1f);
        }

        /// <summary>
        /// Adds fifty entries: the last four Hammer settings, full blocks for Hoe and four
        /// JotunWarrior_attack_* items (4 + 5 × 8 = 44), then the first six settings of
        /// JotunWarrior_attack_sword (44 + 6 = 50).
        /// </summary>
        private static void Section1050(Dictionary<string, object> d)
        {
            // Completes the Hammer block begun in Section1000. If this method ran alone, Hammer
            // would have only these four keys in the dictionary.
            d.Add("GearItem.Hammer\nSwayMultiplier", 1f);
            d.Add("GearItem.Hammer\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.Hammer\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.Hammer\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.Hoe\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Hoe\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Hoe\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Hoe\nSwayDegrees", -1f);
            d.Add("GearItem.Hoe\nSwayMultiplier", 1f);
            d.Add("GearItem.Hoe\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.Hoe\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.Hoe\nFollowBedroll", GearSetting.Inherit);
            // The JotunWarrior_attack_* items get the same zero vectors and default scalars and
            // differ only by key, so each can be tuned on its own without touching the others.
            d.Add("GearItem.JotunWarrior_attack_charge\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_charge\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_charge\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_charge\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior_attack_charge\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior_attack_charge\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_charge\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_charge\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_cleave\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_cleave\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_cleave\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_cleave\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior_attack_cleave\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior_attack_cleave\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_cleave\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_cleave\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_dodge\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_dodge\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_dodge\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_dodge\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior_attack_dodge\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior_attack_dodge\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_dodge\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_dodge\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_slash\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_slash\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_slash\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_slash\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior_attack_slash\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior_attack_slash\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_slash\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_slash\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_sword\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_sword\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_sword\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_sword\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior_attack_sword\nSwayMultiplier", 1f);
            // The method stops after six of JotunWarrior_attack_sword's eight keys; its
            // PreventClipping and FollowBedroll open Section1100.
            d.Add("GearItem.JotunWarrior_attack_sword\nFixedMount", GearSetting.Inherit);
        }

        /// <summary>
        /// Adds fifty entries: the last two settings of JotunWarrior_attack_sword, full blocks for
        /// five JotunWarrior1HAxe_attack_* items (2 + 40 = 42) and one full block for
        /// JotunWarrior2HAxe_attack_charge (42 + 8 = 50). Of the five sections this is the only one
        /// that ends on a block boundary, so Section1150 starts with a new item.
        /// </summary>
        private static void Section1100(Dictionary<string, object> d)
        {
            // These two keys finish the block begun at the end of Section1050.
            d.Add("GearItem.JotunWarrior_attack_sword\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_sword\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nFollowBedroll", GearSetting.Inherit);
            // "dodger" and "dodge" are distinct keys, and each gets a full block. Under the
            // default string comparer, keys match only on exact, case-sensitive text, so an edit
            // meant for one must use that key's exact spelling.
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nFollowBedroll", GearSetting.Inherit);
            // slashdw is a key separate from slash, though both carry the same defaults here.
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nPreventClipping", GearSetting.Inherit);
            // This final entry of Section1100 completes JotunWarrior2HAxe_attack_charge, so no
            // block crosses from this method into the next.
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nFollowBedroll", GearSetting.Inherit);
        }

        /// <summary>
        /// Adds fifty entries: full blocks for the JotunWarrior2HAxe cleave, dodge and slash items
        /// and for the JotunWarrior2HSword charge, cleave and dodge items (6 × 8 = 48), then the
        /// first two keys of JotunWarrior2HSword_attack_slash (48 + 2 = 50).
        /// </summary>
        private static void Section1150(Dictionary<string, object> d)
        {
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nFollowBedroll", GearSetting.Inherit);
            // The 2HSword items use their own prefix, so 2HAxe and 2HSword entries with the same
            // action suffix remain separate keys.
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nOffset", new Vector3(0f, 0f, 0f));
            // Only Offset and SwayPivotOffset of JotunWarrior2HSword_attack_slash are added here;
            // its other six keys open Section1200.
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        }

        /// <summary>
        /// Adds fifty entries: the last six settings of JotunWarrior2HSword_attack_slash, full
        /// blocks for JotunWarriorSword2h and four JotunWitch_attack_dodge* items (6 + 40 = 46),
        /// then the first four settings of KnifeBlackMetal (46 + 4 = 50).
        /// </summary>
        private static void Section1200(Dictionary<string, object> d)
        {
            // Resumes JotunWarrior2HSword_attack_slash at Angles; together with the two keys from
            // Section1150 this gives all eight of its keys.
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nFollowBedroll", GearSetting.Inherit);
            // JotunWarriorSword2h is a key separate from the JotunWarrior2HSword_attack_* keys
            // even though the names share words, and nothing here links their values.
            d.Add("GearItem.JotunWarriorSword2h\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarriorSword2h\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarriorSword2h\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarriorSword2h\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWarriorSword2h\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWarriorSword2h\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWarriorSword2h\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWarriorSword2h\nFollowBedroll", GearSetting.Inherit);
            // The four JotunWitch items (dodge, dodge_down, dodge_up and dodge2) each get a full
            // block with the same defaults as the other zero-vector items.
            d.Add("GearItem.JotunWitch_attack_dodge\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWitch_attack_dodge\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWitch_attack_dodge\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge_down\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge_down\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge_down\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge_down\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWitch_attack_dodge_down\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWitch_attack_dodge_down\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge_down\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge_down\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge_up\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge_up\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge_up\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge_up\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWitch_attack_dodge_up\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWitch_attack_dodge_up\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge_up\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge_up\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge2\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge2\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge2\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge2\nSwayDegrees", -1f);
            d.Add("GearItem.JotunWitch_attack_dodge2\nSwayMultiplier", 1f);
            d.Add("GearItem.JotunWitch_attack_dodge2\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge2\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge2\nFollowBedroll", GearSetting.Inherit);
            // KnifeBlackMetal's block starts here, and this method adds only four of its eight
            // keys: Offset, SwayPivotOffset, Angles and SwayDegrees.
            d.Add("GearItem.KnifeBlackMetal\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeBlackMetal\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeBlackMetal\nAngles", new Vector3(0f, 0f, 0f));
            // This is the last entry Section1200 adds. KnifeBlackMetal has all eight keys in d
            // only once its SwayMultiplier, FixedMount, PreventClipping and FollowBedroll entries
            // are there too.
            d.Add("GearItem.KnifeBlackMetal\nSwayDegrees", -1f);
        }
    }
}
