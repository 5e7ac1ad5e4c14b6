/*
 * Supplies part of the built-in default settings table. Four methods each add a fixed run of
 * entries to a dictionary passed in, and the key joins a section name and a setting name with a
 * newline character. The values field holds the dictionary that Build returns. The first three
 * methods add exactly 50 entries each and the last adds 44. Per-item gear defaults come in groups
 * of eight keys, and both item groups and sections can straddle two methods. Dictionary.Add throws
 * ArgumentException on a key already present, so each key may be added only once to a given
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack {
    internal static partial class BakedDefaults {
        /// <summary>
        /// Adds 50 GearItem entries: four SwordWood keys, full groups for Tankard through
        /// THSwordGold_FrostFire, and the first six THSwordKrom keys, whose last two open
        /// Section2300. Each value is boxed as object, so the literal's own type is what gets
        /// stored. Writing 1 instead of 1f would store an int, and unboxing that as float throws
        /// InvalidCastException.
        /// </summary>
        private static void Section2250(Dictionary<string, object> d) {
            d.Add("GearItem.SwordWood\nSwayMultiplier", 1f);
            // GearSetting.Inherit is stored as the enum value itself, not as its name or its
            // integer, so a reader has to unbox it as GearSetting.
            d.Add("GearItem.SwordWood\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.SwordWood\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.SwordWood\nFollowBedroll", GearSetting.Inherit);
            // A full item group is eight keys in this order: three zero Vector3 placement values,
            // SwayDegrees -1, SwayMultiplier 1, and three GearSetting.Inherit flags. A new item
            // needs all eight under the exact GearItem.<name> prefix, because a mistyped prefix
            // silently creates separate keys.
            d.Add("GearItem.Tankard\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Tankard\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Tankard\nAngles", new Vector3(0f, 0f, 0f));
            // -1 is the only negative default in this file; every other degree value here, in
            // Motion, Keepsakes, Placement and SwampKeyPhysics, is zero or positive.
            d.Add("GearItem.Tankard\nSwayDegrees", -1f);
            d.Add("GearItem.Tankard\nSwayMultiplier", 1f);
            d.Add("GearItem.Tankard\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.Tankard\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.Tankard\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.TankardAnniversary\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.TankardAnniversary\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.TankardAnniversary\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.TankardAnniversary\nSwayDegrees", -1f);
            d.Add("GearItem.TankardAnniversary\nSwayMultiplier", 1f);
            d.Add("GearItem.TankardAnniversary\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.TankardAnniversary\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.TankardAnniversary\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.THSwordGold\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordGold\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordGold\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordGold\nSwayDegrees", -1f);
            d.Add("GearItem.THSwordGold\nSwayMultiplier", 1f);
            d.Add("GearItem.THSwordGold\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.THSwordGold\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.THSwordGold\nFollowBedroll", GearSetting.Inherit);
            // Underscore variant names are independent keys, so THSwordGold_BloodLightning gets
            // its own eight defaults and shares none with THSwordGold through this table.
            d.Add("GearItem.THSwordGold_BloodLightning\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordGold_BloodLightning\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordGold_BloodLightning\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordGold_BloodLightning\nSwayDegrees", -1f);
            d.Add("GearItem.THSwordGold_BloodLightning\nSwayMultiplier", 1f);
            d.Add("GearItem.THSwordGold_BloodLightning\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.THSwordGold_BloodLightning\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.THSwordGold_BloodLightning\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.THSwordGold_FrostFire\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordGold_FrostFire\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordGold_FrostFire\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordGold_FrostFire\nSwayDegrees", -1f);
            d.Add("GearItem.THSwordGold_FrostFire\nSwayMultiplier", 1f);
            d.Add("GearItem.THSwordGold_FrostFire\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.THSwordGold_FrostFire\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.THSwordGold_FrostFire\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.THSwordKrom\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordKrom\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordKrom\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordKrom\nSwayDegrees", -1f);
            d.Add("GearItem.THSwordKrom\nSwayMultiplier", 1f);
            d.Add("GearItem.THSwordKrom\nFixedMount", GearSetting.Inherit);
        }

        /// <summary>
        /// Adds 50 more GearItem entries: the last two THSwordKrom keys, then complete groups for
        /// the four THSwordSlayer variants, THSwordWood and Torch, so this run ends on an item
        /// boundary.
        /// </summary>
        private static void Section2300(Dictionary<string, object> d) {
            d.Add("GearItem.THSwordKrom\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.THSwordKrom\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.THSwordSlayer\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordSlayer\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordSlayer\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordSlayer\nSwayDegrees", -1f);
            d.Add("GearItem.THSwordSlayer\nSwayMultiplier", 1f);
            d.Add("GearItem.THSwordSlayer\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.THSwordSlayer\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.THSwordSlayer\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.THSwordSlayerBlood\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordSlayerBlood\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordSlayerBlood\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordSlayerBlood\nSwayDegrees", -1f);
            d.Add("GearItem.THSwordSlayerBlood\nSwayMultiplier", 1f);
            d.Add("GearItem.THSwordSlayerBlood\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.THSwordSlayerBlood\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.THSwordSlayerBlood\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.THSwordSlayerLightning\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordSlayerLightning\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordSlayerLightning\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordSlayerLightning\nSwayDegrees", -1f);
            d.Add("GearItem.THSwordSlayerLightning\nSwayMultiplier", 1f);
            d.Add("GearItem.THSwordSlayerLightning\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.THSwordSlayerLightning\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.THSwordSlayerLightning\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.THSwordSlayerNature\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordSlayerNature\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordSlayerNature\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordSlayerNature\nSwayDegrees", -1f);
            d.Add("GearItem.THSwordSlayerNature\nSwayMultiplier", 1f);
            d.Add("GearItem.THSwordSlayerNature\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.THSwordSlayerNature\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.THSwordSlayerNature\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.THSwordWood\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordWood\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordWood\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.THSwordWood\nSwayDegrees", -1f);
            d.Add("GearItem.THSwordWood\nSwayMultiplier", 1f);
            d.Add("GearItem.THSwordWood\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.THSwordWood\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.THSwordWood\nFollowBedroll", GearSetting.Inherit);
            d.Add("GearItem.Torch\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Torch\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Torch\nAngles", new Vector3(0f, 0f, 0f));
            d.Add("GearItem.Torch\nSwayDegrees", -1f);
            d.Add("GearItem.Torch\nSwayMultiplier", 1f);
            d.Add("GearItem.Torch\nFixedMount", GearSetting.Inherit);
            d.Add("GearItem.Torch\nPreventClipping", GearSetting.Inherit);
            d.Add("GearItem.Torch\nFollowBedroll", GearSetting.Inherit);
        }

        /// <summary>
        /// Adds 50 global entries: 6 General, 15 KeepsakePhysics, 21 KeepsakePlacement and the
        /// first 8 Keepsakes keys. The ninth Keepsakes key, WalkingBroochSwayDegrees, opens
        /// Section2400.
        /// </summary>
        private static void Section2350(Dictionary<string, object> d) {
            // These section names carry no GearItem. prefix; the text before the newline is the
            // section and the text after it is the setting.
            d.Add("General\nEnabled", true);
            d.Add("General\nEnableConfigReload", true);
            // Each KeyboardShortcut is built from a main key alone, with no modifiers. The four
            // default shortcuts in this file, F6, Backslash, F8 and F7 for MountEditor, are all
            // different keys.
            d.Add("General\nReloadConfigKey", new BepInEx.Configuration.KeyboardShortcut(KeyCode.F6));
            d.Add("General\nToggleKey", new BepInEx.Configuration.KeyboardShortcut(KeyCode.Backslash));
            d.Add("General\nCapeToggleKey", new BepInEx.Configuration.KeyboardShortcut(KeyCode.F8));
            d.Add("General\nShowOnOtherPlayers", true);
            d.Add("KeepsakePhysics\nGravity", true);
            d.Add("KeepsakePhysics\nDrag", 0.15f);
            // Mass and pendulum length are given only for Bonemass, Moder and Yagluth, three of
            // the seven keepsakes that have placement and visibility keys.
            d.Add("KeepsakePhysics\nBonemassMass", 0.12f);
            d.Add("KeepsakePhysics\nModerMass", 0.2f);
            d.Add("KeepsakePhysics\nYagluthMass", 0.06f);
            d.Add("KeepsakePhysics\nBonemassPendulumLength", 0.09f);
            d.Add("KeepsakePhysics\nModerPendulumLength", 0.075f);
            d.Add("KeepsakePhysics\nYagluthPendulumLength", 0.065f);
            d.Add("KeepsakePhysics\nMovementResponse", 1.6f);
            d.Add("KeepsakePhysics\nGravityStrength", 1f);
            d.Add("KeepsakePhysics\nSwingLimitDegrees", 45f);
            d.Add("KeepsakePhysics\nAccelerationSmoothingSeconds", 0.1f);
            d.Add("KeepsakePhysics\nVisualSmoothingSeconds", 0.04f);
            d.Add("KeepsakePhysics\nPackAndBedrollContact", true);
            d.Add("KeepsakePhysics\nContactToleranceMetres", 0.004f);
            // Each of the seven keepsakes gets Scale, Offset and Angles in that order. Only some
            // scales differ from 1, for example Elder 0.9, Bonemass 1.25 and Moder 1.15, while
            // every offset and angle here is zero.
            d.Add("KeepsakePlacement\nEikthyrScale", 1f);
            d.Add("KeepsakePlacement\nEikthyrOffset", new Vector3(0f, 0f, 0f));
            d.Add("KeepsakePlacement\nEikthyrAngles", new Vector3(0f, 0f, 0f));
            d.Add("KeepsakePlacement\nElderScale", 0.9f);
            d.Add("KeepsakePlacement\nElderOffset", new Vector3(0f, 0f, 0f));
            d.Add("KeepsakePlacement\nElderAngles", new Vector3(0f, 0f, 0f));
            d.Add("KeepsakePlacement\nBonemassScale", 1.25f);
            d.Add("KeepsakePlacement\nBonemassOffset", new Vector3(0f, 0f, 0f));
            d.Add("KeepsakePlacement\nBonemassAngles", new Vector3(0f, 0f, 0f));
            d.Add("KeepsakePlacement\nModerScale", 1.15f);
            d.Add("KeepsakePlacement\nModerOffset", new Vector3(0f, 0f, 0f));
            d.Add("KeepsakePlacement\nModerAngles", new Vector3(0f, 0f, 0f));
            d.Add("KeepsakePlacement\nYagluthScale", 1f);
            d.Add("KeepsakePlacement\nYagluthOffset", new Vector3(0f, 0f, 0f));
            d.Add("KeepsakePlacement\nYagluthAngles", new Vector3(0f, 0f, 0f));
            d.Add("KeepsakePlacement\nQueenScale", 1f);
            d.Add("KeepsakePlacement\nQueenOffset", new Vector3(0f, 0f, 0f));
            d.Add("KeepsakePlacement\nQueenAngles", new Vector3(0f, 0f, 0f));
            d.Add("KeepsakePlacement\nFaderScale", 1f);
            d.Add("KeepsakePlacement\nFaderOffset", new Vector3(0f, 0f, 0f));
            d.Add("KeepsakePlacement\nFaderAngles", new Vector3(0f, 0f, 0f));
            d.Add("Keepsakes\nEnabled", true);
            d.Add("Keepsakes\nBonemassLiquidSlosh", true);
            d.Add("Keepsakes\nHangingCharmSway", true);
            d.Add("Keepsakes\nGlassOpacity", 0.01f);
            d.Add("Keepsakes\nLiquidOpacity", 0.78f);
            d.Add("Keepsakes\nHangingSwayDegrees", 9f);
            d.Add("Keepsakes\nBroochSwayDegrees", 3f);
            d.Add("Keepsakes\nWalkingHangingSwayDegrees", 5f);
        }

        /// <summary>
        /// Adds the remaining 44 entries: the last Keepsakes key, then KeepsakeVisibility, Motion,
        /// MountEditor, Placement, SurfaceDetail, SwampKeychain and SwampKeyPhysics.
        /// </summary>
        private static void Section2400(Dictionary<string, object> d) {
            d.Add("Keepsakes\nWalkingBroochSwayDegrees", 0f);
            d.Add("KeepsakeVisibility\nShowEikthyr", true);
            d.Add("KeepsakeVisibility\nShowElder", true);
            d.Add("KeepsakeVisibility\nShowBonemass", true);
            d.Add("KeepsakeVisibility\nShowModer", true);
            d.Add("KeepsakeVisibility\nShowYagluth", true);
            d.Add("KeepsakeVisibility\nShowQueen", true);
            d.Add("KeepsakeVisibility\nShowFader", true);
            d.Add("Motion\nCapeCollisions", true);
            d.Add("Motion\nEquipmentSway", true);
            d.Add("Motion\nPreventPackClipping", true);
            d.Add("Motion\nSprintMotionMultiplier", 1.8f);
            d.Add("Motion\nWeaponSwayDegrees", 7f);
            d.Add("Motion\nLargeShieldSwayDegrees", 4f);
            d.Add("Motion\nBucklerSwayDegrees", 6f);
            d.Add("Motion\nTurnLag", 0.012f);
            d.Add("MountEditor\nEnabled", true);
            d.Add("MountEditor\nToggleKey", new BepInEx.Configuration.KeyboardShortcut(KeyCode.F7));
            d.Add("Placement\nFixedBucklerMount", true);
            d.Add("Placement\nBucklerRearwardAngle", 0f);
            // BucklerAngles and BackpackOffset are the only non-zero Vector3 defaults in this
            // file; every other offset and angle starts at the origin.
            d.Add("Placement\nBucklerAngles", new Vector3(30f, 110f, 0f));
            d.Add("Placement\nBackpackScale", 1.25f);
            d.Add("Placement\nBackpackOffset", new Vector3(0f, 0.87f, -0.32f));
            d.Add("Placement\nWeaponOffset", new Vector3(0f, 0f, 0f));
            d.Add("Placement\nBucklerOffset", new Vector3(0f, 0f, 0f));
            d.Add("Placement\nShieldOffset", new Vector3(0f, 0f, 0f));
            d.Add("Placement\nExtraBucklerPrefabs", "");
            d.Add("SurfaceDetail\nPackBumpMaps", true);
            d.Add("SurfaceDetail\nBedrollBumpMaps", true);
            d.Add("SurfaceDetail\nKeepsakeBumpMaps", true);
            d.Add("SurfaceDetail\nPackBumpStrength", 1f);
            d.Add("SurfaceDetail\nBedrollBumpStrength", .7f);
            d.Add("SurfaceDetail\nKeepsakeBumpStrength", 0f);
            d.Add("SwampKeychain\nEnabled", true);
            d.Add("SwampKeychain\nSway", true);
            // SwampKeychain and SwampKeyPhysics are separate sections, so Length here and
            // PendulumLength below are distinct keys with different defaults, 0.12 and 0.
            d.Add("SwampKeychain\nLength", 0.12f);
            d.Add("SwampKeychain\nOffset", new Vector3(0f, 0f, 0f));
            d.Add("SwampKeychain\nModelAngles", new Vector3(0f, 0f, 0f));
            d.Add("SwampKeyPhysics\nMass", 0.1f);
            d.Add("SwampKeyPhysics\nDamping", 0.3f);
            d.Add("SwampKeyPhysics\nMovementResponse", 1f);
            d.Add("SwampKeyPhysics\nGravityStrength", 1f);
            d.Add("SwampKeyPhysics\nPendulumLength", 0f);
            d.Add("SwampKeyPhysics\nSwingLimit", 55f);
        }

        /// <summary>
        /// Initialised once, when BakedDefaults is first used. Being readonly stops the reference
        /// from being replaced, but the dictionary's contents can still change. Any exception
        /// thrown while Build runs, such as a duplicate-key ArgumentException from Add, surfaces as
        /// a TypeInitializationException and leaves the class unusable afterwards.
        /// </summary>
        private static readonly Dictionary<string, object> values = Build();
    }
}
