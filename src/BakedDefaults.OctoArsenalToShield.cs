using System.Collections.Generic;
using UnityEngine;

namespace OctoPack
{
  internal static partial class BakedDefaults
  {
    /// <summary>
    /// Each key is "GearItem.&lt;item&gt;" plus a newline plus a setting name, and every item gets
    /// the same eight settings. Dictionary.Add throws ArgumentException on a key that already
    /// exists, so each item and setting pair may appear only once across all SectionNNNN methods,
    /// including the ones in other parts of this partial class.
    /// </summary>
    private static void Section1500(Dictionary<string, object> d)
    {
      // These two keys finish the DaneAxe block, whose other six settings are added before this
      // method runs. If that earlier section is missing or reordered, the item is still split
      // across sections, and a duplicate key in either section throws.
      d.Add("GearItem.OctoArsenal_DaneAxe\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_DaneAxe\nFollowBedroll", (object) GearSetting.Inherit);
      // A zero Offset, zero SwayPivotOffset and zero Angles, with SwayDegrees -1 and
      // SwayMultiplier 1, is the pattern most items here carry. Items whose numbers differ from it
      // are the ones that have their own placement.
      d.Add("GearItem.OctoArsenal_KiteShield\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.OctoArsenal_KiteShield\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      // Only the Y angle is set here, turning the shield -16 degrees around its vertical axis. The
      // other axes stay at zero.
      d.Add("GearItem.OctoArsenal_KiteShield\nAngles", (object) new Vector3(0.0f, -16f, 0.0f));
      // -1 is stored for SwayDegrees on every item in this file. It is a negative sentinel rather
      // than a real angle, so code that reads it must not treat it as a sway range of minus one
      // degree.
      d.Add("GearItem.OctoArsenal_KiteShield\nSwayDegrees", (object) -1f);
      // Every item here uses a SwayMultiplier of 1, so sway strength is never scaled by these
      // defaults.
      d.Add("GearItem.OctoArsenal_KiteShield\nSwayMultiplier", (object) 1f);
      // Inherit means the item takes FixedMount from a broader level instead of overriding it. The
      // same value sits on FixedMount, PreventClipping and FollowBedroll for nearly every item.
      d.Add("GearItem.OctoArsenal_KiteShield\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_KiteShield\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_KiteShield\nFollowBedroll", (object) GearSetting.Inherit);
      // These offsets are in the same units as Unity Vector3 positions, so -0.03 on X and -0.02 on
      // Z move the round shield by a few hundredths of a unit.
      d.Add("GearItem.OctoArsenal_RoundShield\nOffset", (object) new Vector3(-0.03f, 0.0f, -0.02f));
      d.Add("GearItem.OctoArsenal_RoundShield\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.OctoArsenal_RoundShield\nAngles", (object) new Vector3(0.0f, -19f, 0.0f));
      d.Add("GearItem.OctoArsenal_RoundShield\nSwayDegrees", (object) -1f);
      d.Add("GearItem.OctoArsenal_RoundShield\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.OctoArsenal_RoundShield\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_RoundShield\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_RoundShield\nFollowBedroll", (object) GearSetting.Inherit);
      // The spear moves +0.02 on both X and Z. This is the mirror of the round shield's
      // -0.03/-0.02 shift.
      d.Add("GearItem.OctoArsenal_Spear\nOffset", (object) new Vector3(0.02f, 0.0f, 0.02f));
      d.Add("GearItem.OctoArsenal_Spear\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.OctoArsenal_Spear\nAngles", (object) new Vector3(0.0f, -15f, 0.0f));
      d.Add("GearItem.OctoArsenal_Spear\nSwayDegrees", (object) -1f);
      d.Add("GearItem.OctoArsenal_Spear\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.OctoArsenal_Spear\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_Spear\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_Spear\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_Sword\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.OctoArsenal_Sword\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.OctoArsenal_Sword\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.OctoArsenal_Sword\nSwayDegrees", (object) -1f);
      d.Add("GearItem.OctoArsenal_Sword\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.OctoArsenal_Sword\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_Sword\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_Sword\nFollowBedroll", (object) GearSetting.Inherit);
      // All eight values for this pickaxe match the default pattern. The entries still exist so
      // that every item has a complete set of eight keys.
      d.Add("GearItem.PickaxeAntler\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeAntler\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeAntler\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeAntler\nSwayDegrees", (object) -1f);
      d.Add("GearItem.PickaxeAntler\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.PickaxeAntler\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeAntler\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeAntler\nFollowBedroll", (object) GearSetting.Inherit);
      // The Y values are stored as float literals such as -0.056999996 and 0.059999995, which are
      // rounded printings near -0.057 and 0.06. Writing them as the shorter decimals would give
      // nearly the same float, but possibly not the exact same bits.
      d.Add("GearItem.PickaxeBlackMetal\nOffset", (object) new Vector3(0.0f, -0.056999996f, 0.0f));
      // This sway pivot is raised +0.06 on Y while the offset above lowers the item about 0.057.
      // The pivot therefore sits slightly above the item's own origin.
      d.Add("GearItem.PickaxeBlackMetal\nSwayPivotOffset", (object) new Vector3(0.0f, 0.059999995f, 0.0f));
      d.Add("GearItem.PickaxeBlackMetal\nAngles", (object) new Vector3(0.0f, 1f, 0.0f));
      d.Add("GearItem.PickaxeBlackMetal\nSwayDegrees", (object) -1f);
      d.Add("GearItem.PickaxeBlackMetal\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.PickaxeBlackMetal\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeBlackMetal\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeBlackMetal\nFollowBedroll", (object) GearSetting.Inherit);
    }

    /// <summary>
    /// This section carries on where Section1500 stopped. It ends partway through ShieldBlackmetal
    /// after the Offset and SwayPivotOffset keys, and that item's other six keys are added in
    /// Section1600.
    /// </summary>
    private static void Section1550(Dictionary<string, object> d)
    {
      d.Add("GearItem.PickaxeBronze\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeBronze\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeBronze\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeBronze\nSwayDegrees", (object) -1f);
      d.Add("GearItem.PickaxeBronze\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.PickaxeBronze\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeBronze\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeBronze\nFollowBedroll", (object) GearSetting.Inherit);
      // This item moves -0.04 on X, +0.02 on Y and -0.04 on Z. Its pivot is also moved about -0.21
      // on X.
      d.Add("GearItem.PickaxeIron\nOffset", (object) new Vector3(-0.04f, 0.02f, -0.04f));
      d.Add("GearItem.PickaxeIron\nSwayPivotOffset", (object) new Vector3(-0.21000002f, 0.0f, 0.0f));
      // A Y rotation of 270 degrees is the same heading as -90. Angles in this table are not
      // normalised into a single range, because other items use values such as -16 and -19.
      d.Add("GearItem.PickaxeIron\nAngles", (object) new Vector3(0.0f, 270f, 0.0f));
      d.Add("GearItem.PickaxeIron\nSwayDegrees", (object) -1f);
      d.Add("GearItem.PickaxeIron\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.PickaxeIron\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeIron\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeIron\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone\nSwayDegrees", (object) -1f);
      d.Add("GearItem.PickaxeStone\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.PickaxeStone\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone\nFollowBedroll", (object) GearSetting.Inherit);
      // ".Left" and ".Right" are separate keys from the plain PickaxeStone entry. Each variant
      // needs its own full set of eight settings, because lookups use the exact key string.
      d.Add("GearItem.PickaxeStone.Left\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone.Left\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone.Left\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone.Left\nSwayDegrees", (object) -1f);
      d.Add("GearItem.PickaxeStone.Left\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.PickaxeStone.Left\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone.Left\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone.Left\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone.Right\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone.Right\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone.Right\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone.Right\nSwayDegrees", (object) -1f);
      d.Add("GearItem.PickaxeStone.Right\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.PickaxeStone.Right\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone.Right\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone.Right\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldBanded\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBanded\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBanded\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBanded\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldBanded\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldBanded\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldBanded\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldBanded\nFollowBedroll", (object) GearSetting.Inherit);
      // The Offset for ShieldBlackmetal is +0.1 on Y, stored as 0.09999999f. The rest of its
      // settings continue in the next method.
      d.Add("GearItem.ShieldBlackmetal\nOffset", (object) new Vector3(0.0f, 0.09999999f, 0.0f));
      d.Add("GearItem.ShieldBlackmetal\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
    }

    /// <summary>
    /// This section starts mid-item with ShieldBlackmetal's Angles and ends mid-item after
    /// ShieldFlametal's SwayDegrees. How the entries are split between methods has nothing to do
    /// with item boundaries.
    /// </summary>
    private static void Section1600(Dictionary<string, object> d)
    {
      // This is one of the few entries that rotates on all three axes: -25 on X, 15 on Y and 10 on
      // Z.
      d.Add("GearItem.ShieldBlackmetal\nAngles", (object) new Vector3(-25f, 15f, 10f));
      d.Add("GearItem.ShieldBlackmetal\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldBlackmetal\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldBlackmetal\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldBlackmetal\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldBlackmetal\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldBlackmetalTower\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBlackmetalTower\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBlackmetalTower\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBlackmetalTower\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldBlackmetalTower\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldBlackmetalTower\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldBlackmetalTower\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldBlackmetalTower\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldBoneTower\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBoneTower\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBoneTower\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBoneTower\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldBoneTower\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldBoneTower\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldBoneTower\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldBoneTower\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldBronzeBuckler\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBronzeBuckler\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBronzeBuckler\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBronzeBuckler\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldBronzeBuckler\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldBronzeBuckler\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldBronzeBuckler\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldBronzeBuckler\nFollowBedroll", (object) GearSetting.Inherit);
      // Carapace is raised 0.18 on Y and moved about 0.1 on Z, then tilted -6 on X and 3 on Y.
      d.Add("GearItem.ShieldCarapace\nOffset", (object) new Vector3(0.0f, 0.18f, 0.09999999f));
      d.Add("GearItem.ShieldCarapace\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldCarapace\nAngles", (object) new Vector3(-6f, 3f, 0.0f));
      d.Add("GearItem.ShieldCarapace\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldCarapace\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldCarapace\nFixedMount", (object) GearSetting.Inherit);
      // This is the one entry in the file that sets PreventClipping to Disabled instead of
      // Inherit, so this shield does not take the clipping setting from the broader level.
      d.Add("GearItem.ShieldCarapace\nPreventClipping", (object) GearSetting.Disabled);
      d.Add("GearItem.ShieldCarapace\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldCarapaceBuckler\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldCarapaceBuckler\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldCarapaceBuckler\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldCarapaceBuckler\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldCarapaceBuckler\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldCarapaceBuckler\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldCarapaceBuckler\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldCarapaceBuckler\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldFlametal\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldFlametal\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldFlametal\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldFlametal\nSwayDegrees", (object) -1f);
    }

    /// <summary>
    /// The first four keys here finish the ShieldFlametal entry. The section then ends after
    /// ShieldIronSquare's FixedMount, and Section1700 adds that item's last two keys.
    /// </summary>
    private static void Section1650(Dictionary<string, object> d)
    {
      d.Add("GearItem.ShieldFlametal\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldFlametal\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldFlametal\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldFlametal\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldFlametalTower\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldFlametalTower\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldFlametalTower\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldFlametalTower\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldFlametalTower\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldFlametalTower\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldFlametalTower\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldFlametalTower\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldGold\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGold\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGold\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGold\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldGold\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldGold\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldGold\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldGold\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldGoldBuckler\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGoldBuckler\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGoldBuckler\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGoldBuckler\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldGoldBuckler\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldGoldBuckler\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldGoldBuckler\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldGoldBuckler\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldGoldTower\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGoldTower\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGoldTower\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGoldTower\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldGoldTower\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldGoldTower\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldGoldTower\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldGoldTower\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldIronBuckler\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronBuckler\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronBuckler\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronBuckler\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldIronBuckler\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldIronBuckler\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldIronBuckler\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldIronBuckler\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldIronSquare\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronSquare\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronSquare\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronSquare\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldIronSquare\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldIronSquare\nFixedMount", (object) GearSetting.Inherit);
    }

    /// <summary>
    /// These first two keys complete ShieldIronSquare, which was begun in Section1650.
    /// </summary>
    private static void Section1700(Dictionary<string, object> d)
    {
      d.Add("GearItem.ShieldIronSquare\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldIronSquare\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldIronTower\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronTower\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronTower\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronTower\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldIronTower\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldIronTower\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldIronTower\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldIronTower\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldKnight\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldKnight\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldKnight\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldKnight\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldKnight\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldKnight\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldKnight\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldKnight\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldRoots\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldRoots\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldRoots\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldRoots\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldRoots\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldRoots\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldRoots\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldRoots\nFollowBedroll", (object) GearSetting.Inherit);
      // Serpentscale is raised about 0.2 on Y and pitched -21 degrees on X, with no Y or Z
      // rotation.
      d.Add("GearItem.ShieldSerpentscale\nOffset", (object) new Vector3(0.0f, 0.20000002f, 0.0f));
      d.Add("GearItem.ShieldSerpentscale\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldSerpentscale\nAngles", (object) new Vector3(-21f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldSerpentscale\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldSerpentscale\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldSerpentscale\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldSerpentscale\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldSerpentscale\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldSilver\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldSilver\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldSilver\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldSilver\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldSilver\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldSilver\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldSilver\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldSilver\nFollowBedroll", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldWood\nOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldWood\nSwayPivotOffset", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldWood\nAngles", (object) new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldWood\nSwayDegrees", (object) -1f);
      d.Add("GearItem.ShieldWood\nSwayMultiplier", (object) 1f);
      d.Add("GearItem.ShieldWood\nFixedMount", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldWood\nPreventClipping", (object) GearSetting.Inherit);
      d.Add("GearItem.ShieldWood\nFollowBedroll", (object) GearSetting.Inherit);
    }
  }
}
