using System.Collections.Generic;
using UnityEngine;
namespace OctoPack
{
    internal static partial class BakedDefaults
    {
        /// <summary>
        /// Each gear item takes eight entries keyed as "GearItem.&lt;name&gt;" plus a newline plus
        /// the field name: Offset, SwayPivotOffset, Angles, SwayDegrees, SwayMultiplier,
        /// FixedMount, PreventClipping and FollowBedroll. The newline separates item from field, so
        /// an item name must never contain one. Dictionary.Add throws ArgumentException on a
        /// duplicate key, so an item may appear only once across every section, and a repeated
        /// entry stops the whole table from loading.
        /// </summary>
        private static void Section1000(Dictionary<string, object> d)
        {
            // Values are boxed to object because the table holds mixed types: Vector3 for
            // positions and angles, float for sway values, and GearSetting for the mount and
            // clipping choices. Anything reading an entry has to unbox it to the exact type stored
            // here. For example, the float -1f cannot be read back as an int or a double.
            d.Add("GearItem.GoblinBruteBros_RageAttack\nAngles", (object)new Vector3(0f, 0f, 0f));
            // Every item in this part uses -1 for SwayDegrees. That is a value no real sway limit
            // would take, so it reads as a marker rather than an angle, and an item gets no
            // specific limit from this table. A value of 0 or above would be a real limit instead.
            d.Add("GearItem.GoblinBruteBros_RageAttack\nSwayDegrees", (object)-1f);
            // A SwayMultiplier of 1 leaves sway unscaled. For example, a computed sway of 10 times
            // 1 stays 10. Changing this to 0 would cancel sway for the item.
            d.Add("GearItem.GoblinBruteBros_RageAttack\nSwayMultiplier", (object)1f);
            // Inherit defers FixedMount, PreventClipping and FollowBedroll to a broader setting,
            // so these entries do not choose a behaviour for the item themselves.
            d.Add("GearItem.GoblinBruteBros_RageAttack\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.GoblinBruteBros_RageAttack\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.GoblinBruteBros_RageAttack\nFollowBedroll", (object)GearSetting.Inherit);
            // A zero Offset, SwayPivotOffset and Angles place the item exactly at its attach point
            // with no rotation. Almost every item in these sections uses this neutral placement.
            d.Add("GearItem.GoblinSpear\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSpear\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSpear\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSpear\nSwayDegrees", (object)-1f);
            d.Add("GearItem.GoblinSpear\nSwayMultiplier", (object)1f);
            d.Add("GearItem.GoblinSpear\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.GoblinSpear\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.GoblinSpear\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.GoblinSpearDeepNorth\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSpearDeepNorth\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSpearDeepNorth\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSpearDeepNorth\nSwayDegrees", (object)-1f);
            d.Add("GearItem.GoblinSpearDeepNorth\nSwayMultiplier", (object)1f);
            d.Add("GearItem.GoblinSpearDeepNorth\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.GoblinSpearDeepNorth\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.GoblinSpearDeepNorth\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.GoblinSword\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSword\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSword\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSword\nSwayDegrees", (object)-1f);
            d.Add("GearItem.GoblinSword\nSwayMultiplier", (object)1f);
            d.Add("GearItem.GoblinSword\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.GoblinSword\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.GoblinSword\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.GoblinSwordDeepNorth\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSwordDeepNorth\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSwordDeepNorth\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.GoblinSwordDeepNorth\nSwayDegrees", (object)-1f);
            d.Add("GearItem.GoblinSwordDeepNorth\nSwayMultiplier", (object)1f);
            d.Add("GearItem.GoblinSwordDeepNorth\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.GoblinSwordDeepNorth\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.GoblinSwordDeepNorth\nFollowBedroll", (object)GearSetting.Inherit);
            // GrapplingHook is the only item in this part with a non-zero placement. Its offset
            // moves it 0.04 units along each axis: minus on x and y, plus on z. Unity units are
            // usually treated as metres, which makes this 4 cm per axis.
            d.Add("GearItem.GrapplingHook\nOffset", (object)new Vector3(-0.04f, -0.04f, 0.04f));
            d.Add("GearItem.GrapplingHook\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            // The GrapplingHook angles turn it -32 degrees about y and -11 degrees about z, with
            // no tilt about x. Unity normally applies Euler angles as z first, then x, then y.
            d.Add("GearItem.GrapplingHook\nAngles", (object)new Vector3(0f, -32f, -11f));
            d.Add("GearItem.GrapplingHook\nSwayDegrees", (object)-1f);
            d.Add("GearItem.GrapplingHook\nSwayMultiplier", (object)1f);
            d.Add("GearItem.GrapplingHook\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.GrapplingHook\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.GrapplingHook\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.Hammer\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Hammer\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Hammer\nAngles", (object)new Vector3(0f, 0f, 0f));
            // The Hammer's eight entries are split across this section and the next, which is why
            // Section1050 opens partway through an item. The sections only make a complete set
            // together, and whatever calls them has to call all of them into the same dictionary,
            // or some items will be missing fields.
            d.Add("GearItem.Hammer\nSwayDegrees", (object)-1f);
        }

        /// <summary>
        /// Section1050 starts with the Hammer's SwayMultiplier because Section1000 ends after its
        /// SwayDegrees. It must fill the same dictionary as Section1000 so that the Hammer ends up
        /// with all eight fields.
        /// </summary>
        private static void Section1050(Dictionary<string, object> d)
        {
            d.Add("GearItem.Hammer\nSwayMultiplier", (object)1f);
            d.Add("GearItem.Hammer\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.Hammer\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.Hammer\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.Hoe\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Hoe\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Hoe\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Hoe\nSwayDegrees", (object)-1f);
            d.Add("GearItem.Hoe\nSwayMultiplier", (object)1f);
            d.Add("GearItem.Hoe\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.Hoe\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.Hoe\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_charge\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_charge\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_charge\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_charge\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior_attack_charge\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior_attack_charge\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_charge\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_charge\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_cleave\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_cleave\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_cleave\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_cleave\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior_attack_cleave\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior_attack_cleave\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_cleave\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_cleave\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_dodge\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_dodge\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_dodge\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_dodge\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior_attack_dodge\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior_attack_dodge\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_dodge\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_dodge\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_slash\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_slash\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_slash\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_slash\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior_attack_slash\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior_attack_slash\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_slash\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_slash\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_sword\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_sword\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_sword\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior_attack_sword\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior_attack_sword\nSwayMultiplier", (object)1f);
            // JotunWarrior_attack_sword stops after FixedMount here, and its PreventClipping and
            // FollowBedroll are added at the start of Section1100. If either section is moved,
            // renamed or skipped, this item is left with only some of its fields.
            d.Add("GearItem.JotunWarrior_attack_sword\nFixedMount", (object)GearSetting.Inherit);
        }

        /// <summary>
        /// The first two lines finish JotunWarrior_attack_sword, which Section1050 started. Every
        /// item that begins here is complete within this section.
        /// </summary>
        private static void Section1100(Dictionary<string, object> d)
        {
            d.Add("GearItem.JotunWarrior_attack_sword\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior_attack_sword\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_cleave\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodge\nFollowBedroll", (object)GearSetting.Inherit);
            // The name "JotunWarrior1HAxe_attack_dodger" is a separate key from "..._attack_dodge"
            // above it. The lookup matches exact strings, so both sets of entries are needed, and
            // renaming either one breaks its match.
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_dodger\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slash\nFollowBedroll", (object)GearSetting.Inherit);
            // Keys are case-sensitive and are matched as written, so "slashdw" has to match the
            // item name exactly, including its case.
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior1HAxe_attack_slashdw\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_charge\nFollowBedroll", (object)GearSetting.Inherit);
        }

        private static void Section1150(Dictionary<string, object> d)
        {
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_cleave\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_dodge\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HAxe_attack_slash\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_charge\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_cleave\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_dodge\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nOffset", (object)new Vector3(0f, 0f, 0f));
            // The JotunWarrior2HSword_attack_slash entry is split here after SwayPivotOffset. Its
            // remaining six fields are added at the top of Section1200.
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
        }

        /// <summary>
        /// The first six lines finish JotunWarrior2HSword_attack_slash from Section1150.
        /// </summary>
        private static void Section1200(Dictionary<string, object> d)
        {
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarrior2HSword_attack_slash\nFollowBedroll", (object)GearSetting.Inherit);
            // "JotunWarriorSword2h" and "JotunWarrior2HSword_..." are different keys, and each
            // needs its own full set of eight fields.
            d.Add("GearItem.JotunWarriorSword2h\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarriorSword2h\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarriorSword2h\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWarriorSword2h\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWarriorSword2h\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWarriorSword2h\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarriorSword2h\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWarriorSword2h\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWitch_attack_dodge\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWitch_attack_dodge\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge_down\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge_down\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge_down\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge_down\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWitch_attack_dodge_down\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWitch_attack_dodge_down\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge_down\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge_down\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge_up\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge_up\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge_up\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge_up\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWitch_attack_dodge_up\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWitch_attack_dodge_up\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge_up\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge_up\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge2\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge2\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge2\nAngles", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.JotunWitch_attack_dodge2\nSwayDegrees", (object)-1f);
            d.Add("GearItem.JotunWitch_attack_dodge2\nSwayMultiplier", (object)1f);
            d.Add("GearItem.JotunWitch_attack_dodge2\nFixedMount", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge2\nPreventClipping", (object)GearSetting.Inherit);
            d.Add("GearItem.JotunWitch_attack_dodge2\nFollowBedroll", (object)GearSetting.Inherit);
            d.Add("GearItem.KnifeBlackMetal\nOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeBlackMetal\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
            d.Add("GearItem.KnifeBlackMetal\nAngles", (object)new Vector3(0f, 0f, 0f));
            // KnifeBlackMetal ends after SwayDegrees in this section. Its SwayMultiplier,
            // FixedMount, PreventClipping and FollowBedroll have to come from a later section
            // filling the same dictionary.
            d.Add("GearItem.KnifeBlackMetal\nSwayDegrees", (object)-1f);
        }
    }
}
