/*
 * Fills a caller-supplied string-to-object dictionary with default gear placement settings, using
 * one key per item and setting name. Each private static method adds a fixed run of entries with
 * Dictionary.Add. Every item gets the same eight setting names, typed the same way each time:
 * Vector3 for Offset, SwayPivotOffset and Angles, float for SwayDegrees and SwayMultiplier, and
 * GearSetting for FixedMount, PreventClipping and FollowBedroll. The methods share only the
 * dictionary passed to them. Each method adds exactly fifty entries, so one item's eight keys can
 * be split across two methods, and a key added twice throws.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack
{
    internal static partial class BakedDefaults
    {
        /// <summary>
        /// Adds fifty entries: all eight settings for six items, then the first two settings of
        /// skeleton_bow2. The dictionary must be non-null. It must not already hold any of these
        /// keys, because Add throws ArgumentException on a duplicate key. The entries added before
        /// the throw stay in the dictionary.
        /// </summary>
        private static void Section1750(Dictionary<string, object> d)
        {
            // Each key is the item name, a newline character, then the setting name. Item names
            // here contain dots, such as "GearItem.SP_KnifeSkollAndHati.Left", so a dot could not
            // separate the two parts unambiguously. A newline never appears inside these names.
            // Code that looks a setting up must build the key with the same "\n" separator and the
            // exact casing used here.
            d.Add("GearItem.ShieldWoodTower\nOffset", new Vector3(0f, 0f, 0f));
            // The value is boxed into object, so a reader must unbox it as Vector3. Unboxing it as
            // any other type throws InvalidCastException.
            d.Add("GearItem.ShieldWoodTower\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.ShieldWoodTower\nAngles", new Vector3(0f, 0f, 0f));
            // SwayDegrees is -1f for every item in this file. The value is stored as a boxed
            // float, so reading it with (double)d[key] throws InvalidCastException; cast to float
            // first, then widen if needed.
            d.Add("GearItem.ShieldWoodTower\nSwayDegrees", -1f);
            // SwayMultiplier is stored as the float 1f, and every item in this file uses that
            // value.
            d.Add("GearItem.ShieldWoodTower\nSwayMultiplier", 1f);
            // The enum value is boxed as GearSetting. It can be unboxed as GearSetting or as its
            // underlying integral type, but not as a different enum or as a string.
            d.Add("GearItem.ShieldWoodTower\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.ShieldWoodTower\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.ShieldWoodTower\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.Shovel\nOffset", new Vector3(0f, 0f, 0f));
            // Shovel is one of the few items here with non-zero vectors. Its sway pivot is shifted
            // by -0.04 on x and about -0.1 on y, while its Offset stays at zero.
            d.Add("GearItem.Shovel\nSwayPivotOffset", new Vector3(-0.04f, -0.09999999f, 0f));
            // Angles for the shovel are (0, 210, -10). The Vector3 stores these numbers exactly as
            // written; they are not wrapped into any range here.
            d.Add("GearItem.Shovel\nAngles", new Vector3(0f, 210f, -10f));
            d.Add("GearItem.Shovel\nSwayDegrees", -1f);
            d.Add("GearItem.Shovel\nSwayMultiplier", 1f);
            d.Add("GearItem.Shovel\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.Shovel\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.Shovel\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.skeleton_bow\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_bow\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_bow\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_bow\nSwayDegrees", -1f);
            d.Add("GearItem.skeleton_bow\nSwayMultiplier", 1f);
            d.Add("GearItem.skeleton_bow\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.skeleton_bow\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.skeleton_bow\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.skeleton_bow_meadows\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_bow_meadows\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_bow_meadows\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_bow_meadows\nSwayDegrees", -1f);
            d.Add("GearItem.skeleton_bow_meadows\nSwayMultiplier", 1f);
            d.Add("GearItem.skeleton_bow_meadows\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.skeleton_bow_meadows\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.skeleton_bow_meadows\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.skeleton_bow_mountains\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_bow_mountains\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_bow_mountains\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_bow_mountains\nSwayDegrees", -1f);
            d.Add("GearItem.skeleton_bow_mountains\nSwayMultiplier", 1f);
            d.Add("GearItem.skeleton_bow_mountains\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.skeleton_bow_mountains\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.skeleton_bow_mountains\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.skeleton_bow_swamps\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_bow_swamps\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_bow_swamps\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_bow_swamps\nSwayDegrees", -1f);
            d.Add("GearItem.skeleton_bow_swamps\nSwayMultiplier", 1f);
            d.Add("GearItem.skeleton_bow_swamps\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.skeleton_bow_swamps\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.skeleton_bow_swamps\nFollowBedroll", GearSetting.Inherit);
            // The fifty-entry limit falls partway through skeleton_bow2. Only its Offset and
            // SwayPivotOffset are added here, and Section1800 adds its other six keys. Moving a
            // line between the two methods would produce no duplicate, but copying one would make
            // the second Add throw.
            d.Add("GearItem.skeleton_bow2\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_bow2\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        }

        /// <summary>
        /// Adds fifty entries. The first six finish skeleton_bow2, then come full sets for five
        /// items, then the first four settings of skeleton_sword_meadows. It has the same null and
        /// duplicate-key rules as Section1750.
        /// </summary>
        private static void Section1800(Dictionary<string, object> d)
        {
            // This continues the skeleton_bow2 set begun at the end of Section1750. Both methods
            // must run on the same dictionary for that item to have all eight keys.
            d.Add("GearItem.skeleton_bow2\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_bow2\nSwayDegrees", -1f);
            d.Add("GearItem.skeleton_bow2\nSwayMultiplier", 1f);
            d.Add("GearItem.skeleton_bow2\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.skeleton_bow2\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.skeleton_bow2\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.skeleton_hildir_firenova\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_hildir_firenova\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_hildir_firenova\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_hildir_firenova\nSwayDegrees", -1f);
            d.Add("GearItem.skeleton_hildir_firenova\nSwayMultiplier", 1f);
            d.Add("GearItem.skeleton_hildir_firenova\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.skeleton_hildir_firenova\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.skeleton_hildir_firenova\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.skeleton_mace\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_mace\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_mace\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_mace\nSwayDegrees", -1f);
            d.Add("GearItem.skeleton_mace\nSwayMultiplier", 1f);
            d.Add("GearItem.skeleton_mace\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.skeleton_mace\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.skeleton_mace\nFollowBedroll", GearSetting.Inherit);
            // The DeepNorth suffix makes a key separate from plain skeleton_mace. Both carry
            // identical all-default values, and each must be added on its own.
            d.Add("GearItem.skeleton_mace_DeepNorth\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_mace_DeepNorth\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_mace_DeepNorth\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_mace_DeepNorth\nSwayDegrees", -1f);
            d.Add("GearItem.skeleton_mace_DeepNorth\nSwayMultiplier", 1f);
            d.Add("GearItem.skeleton_mace_DeepNorth\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.skeleton_mace_DeepNorth\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.skeleton_mace_DeepNorth\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword\nSwayDegrees", -1f);
            d.Add("GearItem.skeleton_sword\nSwayMultiplier", 1f);
            d.Add("GearItem.skeleton_sword\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword_hildir\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword_hildir\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword_hildir\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword_hildir\nSwayDegrees", -1f);
            d.Add("GearItem.skeleton_sword_hildir\nSwayMultiplier", 1f);
            d.Add("GearItem.skeleton_sword_hildir\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword_hildir\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword_hildir\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword_meadows\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword_meadows\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword_meadows\nAngles", new Vector3(0f, 0f, 0f));
            // The fifty-entry boundary falls after SwayDegrees. The remaining four
            // skeleton_sword_meadows settings are added at the start of Section1850.
            d.Add("GearItem.skeleton_sword_meadows\nSwayDegrees", -1f);
        }

        /// <summary>
        /// Adds fifty entries. The first four finish skeleton_sword_meadows, then come full sets
        /// for five items, then the first six settings of SledgeGold. It has the same null and
        /// duplicate-key rules as the other methods.
        /// </summary>
        private static void Section1850(Dictionary<string, object> d)
        {
            // This completes skeleton_sword_meadows: SwayMultiplier, FixedMount, PreventClipping
            // and FollowBedroll here join the four keys added at the end of Section1800.
            d.Add("GearItem.skeleton_sword_meadows\nSwayMultiplier", 1f);
            d.Add("GearItem.skeleton_sword_meadows\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword_meadows\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword_meadows\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword_mountains\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword_mountains\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword_mountains\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword_mountains\nSwayDegrees", -1f);
            d.Add("GearItem.skeleton_sword_mountains\nSwayMultiplier", 1f);
            d.Add("GearItem.skeleton_sword_mountains\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword_mountains\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword_mountains\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword_swamps\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword_swamps\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword_swamps\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword_swamps\nSwayDegrees", -1f);
            d.Add("GearItem.skeleton_sword_swamps\nSwayMultiplier", 1f);
            d.Add("GearItem.skeleton_sword_swamps\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword_swamps\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword_swamps\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword2\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword2\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword2\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.skeleton_sword2\nSwayDegrees", -1f);
            d.Add("GearItem.skeleton_sword2\nSwayMultiplier", 1f);
            d.Add("GearItem.skeleton_sword2\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword2\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.skeleton_sword2\nFollowBedroll", GearSetting.Inherit);
            // Every SledgeCheat value equals the all-default pattern used by most items here: zero
            // vectors, SwayDegrees -1f, SwayMultiplier 1f, and Inherit for all three GearSetting
            // keys.
            d.Add("GearItem.SledgeCheat\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeCheat\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeCheat\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeCheat\nSwayDegrees", -1f);
            d.Add("GearItem.SledgeCheat\nSwayMultiplier", 1f);
            d.Add("GearItem.SledgeCheat\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.SledgeCheat\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SledgeCheat\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.SledgeDemolisher\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeDemolisher\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeDemolisher\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeDemolisher\nSwayDegrees", -1f);
            d.Add("GearItem.SledgeDemolisher\nSwayMultiplier", 1f);
            d.Add("GearItem.SledgeDemolisher\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.SledgeDemolisher\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SledgeDemolisher\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.SledgeGold\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeGold\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeGold\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeGold\nSwayDegrees", -1f);
            d.Add("GearItem.SledgeGold\nSwayMultiplier", 1f);
            // The split here falls after six SledgeGold settings, so its PreventClipping and
            // FollowBedroll keys are added by Section1900.
            d.Add("GearItem.SledgeGold\nFixedMount", GearSetting.Inherit);
        }

        /// <summary>
        /// Adds fifty entries. The first two finish SledgeGold, then come full sets for six items.
        /// This is the method that holds most of the non-default values in the file. It has the
        /// same null and duplicate-key rules as the other methods.
        /// </summary>
        private static void Section1900(Dictionary<string, object> d)
        {
            d.Add("GearItem.SledgeGold\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SledgeGold\nFollowBedroll", GearSetting.Inherit);
            // BloodLightning has both a non-zero Offset and a non-zero SwayPivotOffset. Adding the
            // two vectors gives about (0.13 - 0.12, -0.71 + 0.75, 0) = (0.01, 0.04, 0), so they
            // nearly cancel. Changing one without the other breaks that balance.
            d.Add("GearItem.SledgeGold_BloodLightning\nOffset", new Vector3(0.12999998f, -0.7099996f, 0f));
            d.Add("GearItem.SledgeGold_BloodLightning\nSwayPivotOffset", new Vector3(-0.12f, 0.7500001f, 0f));
            d.Add("GearItem.SledgeGold_BloodLightning\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeGold_BloodLightning\nSwayDegrees", -1f);
            d.Add("GearItem.SledgeGold_BloodLightning\nSwayMultiplier", 1f);
            d.Add("GearItem.SledgeGold_BloodLightning\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.SledgeGold_BloodLightning\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SledgeGold_BloodLightning\nFollowBedroll", GearSetting.Inherit);
            // FrostFire has its own key set separate from SledgeGold and
            // SledgeGold_BloodLightning, even though all of its values are the defaults.
            d.Add("GearItem.SledgeGold_FrostFire\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeGold_FrostFire\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeGold_FrostFire\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeGold_FrostFire\nSwayDegrees", -1f);
            d.Add("GearItem.SledgeGold_FrostFire\nSwayMultiplier", 1f);
            d.Add("GearItem.SledgeGold_FrostFire\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.SledgeGold_FrostFire\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SledgeGold_FrostFire\nFollowBedroll", GearSetting.Inherit);
            // SledgeIron shifts Offset on x only, by about 0.06, and keeps the sway pivot at zero.
            d.Add("GearItem.SledgeIron\nOffset", new Vector3(0.059999995f, 0f, 0f));
            d.Add("GearItem.SledgeIron\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            // The angles are (0, -15, -20), so the item is rotated about both y and z.
            d.Add("GearItem.SledgeIron\nAngles", new Vector3(0f, -15f, -20f));
            d.Add("GearItem.SledgeIron\nSwayDegrees", -1f);
            d.Add("GearItem.SledgeIron\nSwayMultiplier", 1f);
            d.Add("GearItem.SledgeIron\nFixedMount", GearSetting.Inherit);
            // This is the only entry in this file whose GearSetting is not Inherit. A reader that
            // compares against GearSetting.Inherit will take its other path only for SledgeIron's
            // PreventClipping among the keys added here.
            d.Add("GearItem.SledgeIron\nPreventClipping", GearSetting.Disabled);
            d.Add("GearItem.SledgeIron\nFollowBedroll", GearSetting.Inherit);
            // Stagbreaker follows the same pattern as SledgeIron with small differences: x offset
            // about 0.07 instead of 0.06, y angle -5 instead of -15, the same z angle of -20, and
            // PreventClipping left at Inherit.
            d.Add("GearItem.SledgeStagbreaker\nOffset", new Vector3(0.06999999f, 0f, 0f));
            d.Add("GearItem.SledgeStagbreaker\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeStagbreaker\nAngles", new Vector3(0f, -5f, -20f));
            d.Add("GearItem.SledgeStagbreaker\nSwayDegrees", -1f);
            d.Add("GearItem.SledgeStagbreaker\nSwayMultiplier", 1f);
            d.Add("GearItem.SledgeStagbreaker\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.SledgeStagbreaker\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SledgeStagbreaker\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.SledgeWood\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeWood\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeWood\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SledgeWood\nSwayDegrees", -1f);
            d.Add("GearItem.SledgeWood\nSwayMultiplier", 1f);
            d.Add("GearItem.SledgeWood\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.SledgeWood\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SledgeWood\nFollowBedroll", GearSetting.Inherit);
            // SP_AxeBronze closes this method with a full set of eight keys, so no item is split
            // between Section1900 and Section1950.
            d.Add("GearItem.SP_AxeBronze\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_AxeBronze\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_AxeBronze\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_AxeBronze\nSwayDegrees", -1f);
            d.Add("GearItem.SP_AxeBronze\nSwayMultiplier", 1f);
            d.Add("GearItem.SP_AxeBronze\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.SP_AxeBronze\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SP_AxeBronze\nFollowBedroll", GearSetting.Inherit);
        }

        /// <summary>
        /// Adds fifty entries: full sets for six items, then the first two settings of
        /// SP_SwordBlackmetal. It has the same null and duplicate-key rules as the other methods.
        /// </summary>
        private static void Section1950(Dictionary<string, object> d)
        {
            d.Add("GearItem.SP_BowDraugrFang\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_BowDraugrFang\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_BowDraugrFang\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_BowDraugrFang\nSwayDegrees", -1f);
            d.Add("GearItem.SP_BowDraugrFang\nSwayMultiplier", 1f);
            d.Add("GearItem.SP_BowDraugrFang\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.SP_BowDraugrFang\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SP_BowDraugrFang\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.SP_KnifeSilver\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_KnifeSilver\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_KnifeSilver\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_KnifeSilver\nSwayDegrees", -1f);
            d.Add("GearItem.SP_KnifeSilver\nSwayMultiplier", 1f);
            d.Add("GearItem.SP_KnifeSilver\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.SP_KnifeSilver\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SP_KnifeSilver\nFollowBedroll", GearSetting.Inherit);
            // SP_KnifeSkollAndHati has three separate key sets: the base name, ".Left" and
            // ".Right". A lookup for one never falls back to another through this dictionary. All
            // three currently hold identical default values, and each must be edited separately.
            d.Add("GearItem.SP_KnifeSkollAndHati\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_KnifeSkollAndHati\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_KnifeSkollAndHati\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_KnifeSkollAndHati\nSwayDegrees", -1f);
            d.Add("GearItem.SP_KnifeSkollAndHati\nSwayMultiplier", 1f);
            d.Add("GearItem.SP_KnifeSkollAndHati\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.SP_KnifeSkollAndHati\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SP_KnifeSkollAndHati\nFollowBedroll", GearSetting.Inherit);
            // The ".Left" suffix is part of the item name, before the newline. The key therefore
            // reads "GearItem.SP_KnifeSkollAndHati.Left\nOffset", not a nested setting under the
            // base knife.
            d.Add("GearItem.SP_KnifeSkollAndHati.Left\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_KnifeSkollAndHati.Left\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_KnifeSkollAndHati.Left\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_KnifeSkollAndHati.Left\nSwayDegrees", -1f);
            d.Add("GearItem.SP_KnifeSkollAndHati.Left\nSwayMultiplier", 1f);
            d.Add("GearItem.SP_KnifeSkollAndHati.Left\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.SP_KnifeSkollAndHati.Left\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SP_KnifeSkollAndHati.Left\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.SP_KnifeSkollAndHati.Right\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_KnifeSkollAndHati.Right\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_KnifeSkollAndHati.Right\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_KnifeSkollAndHati.Right\nSwayDegrees", -1f);
            d.Add("GearItem.SP_KnifeSkollAndHati.Right\nSwayMultiplier", 1f);
            d.Add("GearItem.SP_KnifeSkollAndHati.Right\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.SP_KnifeSkollAndHati.Right\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SP_KnifeSkollAndHati.Right\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.SP_ShieldBlackmetalTower\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_ShieldBlackmetalTower\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_ShieldBlackmetalTower\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_ShieldBlackmetalTower\nSwayDegrees", -1f);
            d.Add("GearItem.SP_ShieldBlackmetalTower\nSwayMultiplier", 1f);
            d.Add("GearItem.SP_ShieldBlackmetalTower\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.SP_ShieldBlackmetalTower\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SP_ShieldBlackmetalTower\nFollowBedroll", GearSetting.Inherit);
            // The method ends after SP_SwordBlackmetal's Offset and SwayPivotOffset, so its other
            // six setting names are not added by this method.
            d.Add("GearItem.SP_SwordBlackmetal\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.SP_SwordBlackmetal\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
        }
    }
}
