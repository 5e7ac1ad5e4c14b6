/*
 * Fills a caller-supplied dictionary with fixed per-item defaults for gear placement. Each key is
 * "GearItem." plus an item name, a newline, then a setting name, and each value is boxed into
 * object as a Vector3, a float or a GearSetting. Five private static methods each add exactly 50
 * entries with Dictionary.Add and share nothing but the dictionary they are handed. Every item
 * gets the same eight settings in the same order, but the 50-entry chunks cut across items, so one
 * item's settings can be split between two consecutive methods. Because Add rejects a key that is
 * already present, running any method twice on the same dictionary throws on its first Add.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack
{
  internal static partial class BakedDefaults
  {
    /// <summary>
    /// Adds 50 entries to d, ending with PickaxeBlackMetal, and opens partway through
    /// OctoArsenal_DaneAxe, which gets only PreventClipping and FollowBedroll here. A null d throws
    /// NullReferenceException on the first Add. If any Add throws, every entry this call already
    /// added stays in d, because nothing is rolled back.
    /// </summary>
    private static void Section1500(Dictionary<string, object> d)
    {
      // Only the newline divides the item name from the setting name, because an item name can
      // contain dots itself, as PickaxeStone.Left does further down.
      d.Add("GearItem.OctoArsenal_DaneAxe\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_DaneAxe\nFollowBedroll", GearSetting.Inherit);
      // Offset, SwayPivotOffset and Angles are boxed UnityEngine.Vector3 structs, so code that
      // unboxes them must cast to Vector3 exactly. Putting another type here would make that cast
      // throw InvalidCastException.
      d.Add("GearItem.OctoArsenal_KiteShield\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.OctoArsenal_KiteShield\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      // KiteShield's only non-zero component is -16 on the Angles y axis. RoundShield uses -19 and
      // Spear uses -15 on the same axis, each with its own Offset.
      d.Add("GearItem.OctoArsenal_KiteShield\nAngles", new Vector3(0.0f, -16f, 0.0f));
      // The f suffix matters: these literals box as float, so an unboxing cast to double instead
      // of float throws InvalidCastException. Every item in these methods has -1f for SwayDegrees
      // and 1f for SwayMultiplier.
      d.Add("GearItem.OctoArsenal_KiteShield\nSwayDegrees", -1f);
      d.Add("GearItem.OctoArsenal_KiteShield\nSwayMultiplier", 1f);
      // FixedMount, PreventClipping and FollowBedroll hold GearSetting enum values, boxed as that
      // enum type. Nearly every item uses Inherit for all three; the one Disabled value is in
      // Section1600.
      d.Add("GearItem.OctoArsenal_KiteShield\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_KiteShield\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_KiteShield\nFollowBedroll", GearSetting.Inherit);
      // RoundShield's Offset shifts it by -0.03 on x and -0.02 on z, the first non-zero Offset in
      // this method.
      d.Add("GearItem.OctoArsenal_RoundShield\nOffset", new Vector3(-0.03f, 0.0f, -0.02f));
      d.Add("GearItem.OctoArsenal_RoundShield\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.OctoArsenal_RoundShield\nAngles", new Vector3(0.0f, -19f, 0.0f));
      d.Add("GearItem.OctoArsenal_RoundShield\nSwayDegrees", -1f);
      d.Add("GearItem.OctoArsenal_RoundShield\nSwayMultiplier", 1f);
      d.Add("GearItem.OctoArsenal_RoundShield\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_RoundShield\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_RoundShield\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_Spear\nOffset", new Vector3(0.02f, 0.0f, 0.02f));
      d.Add("GearItem.OctoArsenal_Spear\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.OctoArsenal_Spear\nAngles", new Vector3(0.0f, -15f, 0.0f));
      d.Add("GearItem.OctoArsenal_Spear\nSwayDegrees", -1f);
      d.Add("GearItem.OctoArsenal_Spear\nSwayMultiplier", 1f);
      d.Add("GearItem.OctoArsenal_Spear\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_Spear\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_Spear\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_Sword\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.OctoArsenal_Sword\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.OctoArsenal_Sword\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.OctoArsenal_Sword\nSwayDegrees", -1f);
      d.Add("GearItem.OctoArsenal_Sword\nSwayMultiplier", 1f);
      d.Add("GearItem.OctoArsenal_Sword\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_Sword\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.OctoArsenal_Sword\nFollowBedroll", GearSetting.Inherit);
      // PickaxeAntler starts the run of items without the OctoArsenal_ prefix. Its values follow
      // the pattern most items here share: zero vectors, -1f, 1f and Inherit.
      d.Add("GearItem.PickaxeAntler\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeAntler\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeAntler\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeAntler\nSwayDegrees", -1f);
      d.Add("GearItem.PickaxeAntler\nSwayMultiplier", 1f);
      d.Add("GearItem.PickaxeAntler\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.PickaxeAntler\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.PickaxeAntler\nFollowBedroll", GearSetting.Inherit);
      // -0.056999996f is a different float from -0.057f, so rewriting it in the shorter form would
      // change the stored value slightly.
      d.Add("GearItem.PickaxeBlackMetal\nOffset", new Vector3(0.0f, -0.056999996f, 0.0f));
      // PickaxeBlackMetal is one of only two items in these methods with a non-zero
      // SwayPivotOffset, here about 0.06 on y. The other is PickaxeIron in Section1550.
      d.Add("GearItem.PickaxeBlackMetal\nSwayPivotOffset", new Vector3(0.0f, 0.059999995f, 0.0f));
      d.Add("GearItem.PickaxeBlackMetal\nAngles", new Vector3(0.0f, 1f, 0.0f));
      d.Add("GearItem.PickaxeBlackMetal\nSwayDegrees", -1f);
      d.Add("GearItem.PickaxeBlackMetal\nSwayMultiplier", 1f);
      d.Add("GearItem.PickaxeBlackMetal\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.PickaxeBlackMetal\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.PickaxeBlackMetal\nFollowBedroll", GearSetting.Inherit);
    }

    /// <summary>
    /// Adds the next 50 entries, from PickaxeBronze through the first two ShieldBlackmetal
    /// settings; Section1600 adds the other six. The two methods give the same contents in either
    /// order, but calling only one leaves ShieldBlackmetal with part of its eight keys.
    /// </summary>
    private static void Section1550(Dictionary<string, object> d)
    {
      d.Add("GearItem.PickaxeBronze\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeBronze\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeBronze\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeBronze\nSwayDegrees", -1f);
      d.Add("GearItem.PickaxeBronze\nSwayMultiplier", 1f);
      d.Add("GearItem.PickaxeBronze\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.PickaxeBronze\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.PickaxeBronze\nFollowBedroll", GearSetting.Inherit);
      // PickaxeIron has the most non-default values in this method: this Offset of -0.04, 0.02,
      // -0.04, plus the non-zero SwayPivotOffset and Angles that follow.
      d.Add("GearItem.PickaxeIron\nOffset", new Vector3(-0.04f, 0.02f, -0.04f));
      // -0.21000002f moves the sway pivot on x only, and it is a different float from -0.21f, so
      // shortening the literal changes the value.
      d.Add("GearItem.PickaxeIron\nSwayPivotOffset", new Vector3(-0.21000002f, 0.0f, 0.0f));
      // The y angle is stored as 270, not -90, while other items use negative y values such as
      // -16. Both signs occur in this data and nothing here normalises them, so an exact
      // comparison sees 270.
      d.Add("GearItem.PickaxeIron\nAngles", new Vector3(0.0f, 270f, 0.0f));
      d.Add("GearItem.PickaxeIron\nSwayDegrees", -1f);
      d.Add("GearItem.PickaxeIron\nSwayMultiplier", 1f);
      d.Add("GearItem.PickaxeIron\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.PickaxeIron\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.PickaxeIron\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone\nSwayDegrees", -1f);
      d.Add("GearItem.PickaxeStone\nSwayMultiplier", 1f);
      d.Add("GearItem.PickaxeStone\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone\nFollowBedroll", GearSetting.Inherit);
      // PickaxeStone.Left and PickaxeStone.Right are item names of their own, each with its own
      // eight keys, and their values here match plain PickaxeStone.
      d.Add("GearItem.PickaxeStone.Left\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone.Left\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone.Left\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone.Left\nSwayDegrees", -1f);
      d.Add("GearItem.PickaxeStone.Left\nSwayMultiplier", 1f);
      d.Add("GearItem.PickaxeStone.Left\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone.Left\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone.Left\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone.Right\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone.Right\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone.Right\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.PickaxeStone.Right\nSwayDegrees", -1f);
      d.Add("GearItem.PickaxeStone.Right\nSwayMultiplier", 1f);
      d.Add("GearItem.PickaxeStone.Right\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone.Right\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.PickaxeStone.Right\nFollowBedroll", GearSetting.Inherit);
      // ShieldBanded is the first shield without the OctoArsenal_ prefix. Like most shields after
      // it, it keeps the pattern of zero vectors, -1f, 1f and Inherit.
      d.Add("GearItem.ShieldBanded\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBanded\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBanded\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBanded\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldBanded\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldBanded\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldBanded\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldBanded\nFollowBedroll", GearSetting.Inherit);
      // This method stops at its 50th entry in the middle of ShieldBlackmetal, after only Offset
      // and SwayPivotOffset. 0.09999999f is a different float from 0.1f.
      d.Add("GearItem.ShieldBlackmetal\nOffset", new Vector3(0.0f, 0.09999999f, 0.0f));
      d.Add("GearItem.ShieldBlackmetal\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
    }

    /// <summary>
    /// Adds 50 entries: 6 for the rest of ShieldBlackmetal, 40 for five complete shields from
    /// ShieldBlackmetalTower to ShieldCarapaceBuckler, and 4 for the start of ShieldFlametal, which
    /// Section1650 completes.
    /// </summary>
    private static void Section1600(Dictionary<string, object> d)
    {
      // Across these methods, ShieldBlackmetal's Angles is the only one with all three components
      // non-zero: -25 on x, 15 on y and 10 on z.
      d.Add("GearItem.ShieldBlackmetal\nAngles", new Vector3(-25f, 15f, 10f));
      d.Add("GearItem.ShieldBlackmetal\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldBlackmetal\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldBlackmetal\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldBlackmetal\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldBlackmetal\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldBlackmetalTower\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBlackmetalTower\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBlackmetalTower\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBlackmetalTower\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldBlackmetalTower\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldBlackmetalTower\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldBlackmetalTower\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldBlackmetalTower\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldBoneTower\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBoneTower\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBoneTower\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBoneTower\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldBoneTower\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldBoneTower\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldBoneTower\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldBoneTower\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldBronzeBuckler\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBronzeBuckler\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBronzeBuckler\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldBronzeBuckler\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldBronzeBuckler\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldBronzeBuckler\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldBronzeBuckler\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldBronzeBuckler\nFollowBedroll", GearSetting.Inherit);
      // ShieldCarapace is raised 0.18 on y and moved about 0.1 on z, and its Angles below tilt it
      // by -6 on x and 3 on y.
      d.Add("GearItem.ShieldCarapace\nOffset", new Vector3(0.0f, 0.18f, 0.09999999f));
      d.Add("GearItem.ShieldCarapace\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldCarapace\nAngles", new Vector3(-6f, 3f, 0.0f));
      d.Add("GearItem.ShieldCarapace\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldCarapace\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldCarapace\nFixedMount", GearSetting.Inherit);
      // Disabled is the only GearSetting value in these five methods other than Inherit, so
      // ShieldCarapace is the one item whose PreventClipping is not Inherit.
      d.Add("GearItem.ShieldCarapace\nPreventClipping", GearSetting.Disabled);
      d.Add("GearItem.ShieldCarapace\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldCarapaceBuckler\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldCarapaceBuckler\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldCarapaceBuckler\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldCarapaceBuckler\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldCarapaceBuckler\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldCarapaceBuckler\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldCarapaceBuckler\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldCarapaceBuckler\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldFlametal\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldFlametal\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldFlametal\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldFlametal\nSwayDegrees", -1f);
    }

    /// <summary>
    /// Adds 50 entries: 4 to finish ShieldFlametal, 40 for five complete shields from
    /// ShieldFlametalTower to ShieldIronBuckler, and 6 to start ShieldIronSquare.
    /// </summary>
    private static void Section1650(Dictionary<string, object> d)
    {
      d.Add("GearItem.ShieldFlametal\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldFlametal\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldFlametal\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldFlametal\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldFlametalTower\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldFlametalTower\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldFlametalTower\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldFlametalTower\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldFlametalTower\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldFlametalTower\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldFlametalTower\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldFlametalTower\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldGold\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGold\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGold\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGold\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldGold\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldGold\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldGold\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldGold\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldGoldBuckler\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGoldBuckler\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGoldBuckler\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGoldBuckler\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldGoldBuckler\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldGoldBuckler\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldGoldBuckler\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldGoldBuckler\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldGoldTower\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGoldTower\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGoldTower\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldGoldTower\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldGoldTower\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldGoldTower\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldGoldTower\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldGoldTower\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldIronBuckler\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronBuckler\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronBuckler\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronBuckler\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldIronBuckler\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldIronBuckler\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldIronBuckler\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldIronBuckler\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldIronSquare\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronSquare\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronSquare\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronSquare\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldIronSquare\nSwayMultiplier", 1f);
      // ShieldIronSquare stops after FixedMount here; its PreventClipping and FollowBedroll keys
      // open Section1700, so both methods are needed for its full set of eight.
      d.Add("GearItem.ShieldIronSquare\nFixedMount", GearSetting.Inherit);
    }

    /// <summary>
    /// Adds the last 50 entries: ShieldIronSquare's final 2 settings, then 48 for six complete
    /// shields from ShieldIronTower to ShieldWood.
    /// </summary>
    private static void Section1700(Dictionary<string, object> d)
    {
      d.Add("GearItem.ShieldIronSquare\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldIronSquare\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldIronTower\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronTower\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronTower\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldIronTower\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldIronTower\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldIronTower\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldIronTower\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldIronTower\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldKnight\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldKnight\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldKnight\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldKnight\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldKnight\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldKnight\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldKnight\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldKnight\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldRoots\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldRoots\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldRoots\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldRoots\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldRoots\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldRoots\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldRoots\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldRoots\nFollowBedroll", GearSetting.Inherit);
      // ShieldSerpentscale is raised on y, and its Angles below tilt it by -21 on x. 0.20000002f
      // is a different float from 0.2f, so shortening the literal changes the value.
      d.Add("GearItem.ShieldSerpentscale\nOffset", new Vector3(0.0f, 0.20000002f, 0.0f));
      d.Add("GearItem.ShieldSerpentscale\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldSerpentscale\nAngles", new Vector3(-21f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldSerpentscale\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldSerpentscale\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldSerpentscale\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldSerpentscale\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldSerpentscale\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldSilver\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldSilver\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldSilver\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldSilver\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldSilver\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldSilver\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldSilver\nPreventClipping", GearSetting.Inherit);
      d.Add("GearItem.ShieldSilver\nFollowBedroll", GearSetting.Inherit);
      d.Add("GearItem.ShieldWood\nOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldWood\nSwayPivotOffset", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldWood\nAngles", new Vector3(0.0f, 0.0f, 0.0f));
      d.Add("GearItem.ShieldWood\nSwayDegrees", -1f);
      d.Add("GearItem.ShieldWood\nSwayMultiplier", 1f);
      d.Add("GearItem.ShieldWood\nFixedMount", GearSetting.Inherit);
      d.Add("GearItem.ShieldWood\nPreventClipping", GearSetting.Inherit);
      // This is the last key added. Adding any key in these methods a second time to the same
      // dictionary would throw ArgumentException at that Add, with every earlier entry left in
      // place.
      d.Add("GearItem.ShieldWood\nFollowBedroll", GearSetting.Inherit);
    }
  }
}
