using System;
using System.Collections.Generic;
using BepInEx.Configuration;
using UnityEngine;

namespace OctoPack;

internal static partial class BakedDefaults
{
	/// <summary>
	/// Looks up the baked default under "section\nkey" and returns it only when the stored object
	/// is exactly of type T. A boxed 8 (int) asked for as float or long fails the pattern match,
	/// and the caller's fallback is returned silently. So the type used at registration must match
	/// the literal type added in the Section methods. A missing key also yields the fallback.
	/// </summary>
	internal static T Value<T>(string section, string key, T fallback)
	{
		// The newline joins section and key in the same way as the literals in the Section
		// methods. Lookup is ordinal, so case, spacing and suffixes such as " 1" must match
		// exactly.
		if (values.TryGetValue(section + "\n" + key, out var raw) && raw is T typed)
			return typed;
		return fallback;
	}

	/// <summary>
	/// The baked value replaces the caller's fallback only as the default handed to BepInEx. A
	/// value already saved in the config file still wins. Changing a baked default therefore
	/// reaches only entries that are not yet stored.
	/// </summary>
	internal static ConfigEntry<T> Bind<T>(ConfigFile file, string section, string key, T fallback, ConfigDescription description)
	{
		return file.Bind(section, key, Value(section, key, fallback), description);
	}

	/// <summary>
	/// Same as the overload above, but takes a plain description string instead of a
	/// ConfigDescription.
	/// </summary>
	internal static ConfigEntry<T> Bind<T>(ConfigFile file, string section, string key, T fallback, string description)
	{
		return file.Bind(section, key, Value(section, key, fallback), description);
	}

	/// <summary>
	/// Fills one dictionary from all Section methods. Dictionary.Add throws ArgumentException on a
	/// repeated key, so a section/key pair added twice anywhere aborts the whole build. Call order
	/// does not change any lookup, because every key is unique.
	/// </summary>
	private static Dictionary<string, object> Build()
	{
		// Ordinal comparer: keys are compared byte for byte, with no culture or case folding, to
		// match the exact strings in Value.
		var entries = new Dictionary<string, object>(StringComparer.Ordinal);
		// Each Section method adds a fixed run of entries, numbered by entry count rather than by
		// gear group. One group can therefore span two methods, as Cultivators does across
		// Section0 and Section50. A new entry can go in any method as long as its key stays
		// unique.
		Section0(entries);
		Section50(entries);
		Section100(entries);
		Section150(entries);
		Section200(entries);
		Section250(entries);
		Section300(entries);
		Section350(entries);
		Section400(entries);
		Section450(entries);
		Section500(entries);
		Section550(entries);
		Section600(entries);
		Section650(entries);
		Section700(entries);
		Section750(entries);
		Section800(entries);
		Section850(entries);
		Section900(entries);
		Section950(entries);
		Section1000(entries);
		Section1050(entries);
		Section1100(entries);
		Section1150(entries);
		Section1200(entries);
		Section1250(entries);
		Section1300(entries);
		Section1350(entries);
		Section1400(entries);
		Section1450(entries);
		Section1500(entries);
		Section1550(entries);
		Section1600(entries);
		Section1650(entries);
		Section1700(entries);
		Section1750(entries);
		Section1800(entries);
		Section1850(entries);
		Section1900(entries);
		Section1950(entries);
		Section2000(entries);
		Section2050(entries);
		Section2100(entries);
		Section2150(entries);
		Section2200(entries);
		Section2250(entries);
		Section2300(entries);
		Section2350(entries);
		Section2400(entries);
		return entries;
	}

	/// <summary>
	/// The Appearance values are boxed as int and bool, so they must be read as Value&lt;int&gt;
	/// and Value&lt;bool&gt;. Requesting another type returns the fallback.
	/// </summary>
	private static void Section0(Dictionary<string, object> d)
	{
		d.Add("Appearance\nHideOwnCape", (object)true);
		// Int literal: a float read of this key misses and falls back.
		d.Add("Appearance\nKeepsakeTexturePixelSize", (object)8);
		d.Add("Appearance\nTexturePixelSize", (object)4);
		d.Add("Appearance\nPackCastShadows", (object)false);
		d.Add("CraftingSearch\nEnabled", (object)true);
		d.Add("Gameplay\nInventoryBenefits", (object)true);
		// Vector3 is stored boxed, and a successful Value<Vector3> returns an unboxed copy, so
		// callers cannot change the table through the result.
		d.Add("GearGroup.Arbalests\nOffset", (object)new Vector3(-0.01f, 0f, 0.05f));
		d.Add("GearGroup.Arbalests\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		// 360 on x is stored exactly as written. It describes the same turn as 0, but a comparison
		// of stored values sees them as different.
		d.Add("GearGroup.Arbalests\nAngles", (object)new Vector3(360f, 0f, 20f));
		// Arbalests and Knives are the only groups here whose SwayDegrees is not -1.
		d.Add("GearGroup.Arbalests\nSwayDegrees", (object)3f);
		d.Add("GearGroup.Arbalests\nSwayMultiplier", (object)1f);
		// Arbalests and Atgeirs carry explicit Disabled or Enabled mount settings, while the other
		// groups default to Inherit.
		d.Add("GearGroup.Arbalests\nFixedMount", (object)GearSetting.Disabled);
		d.Add("GearGroup.Arbalests\nPreventClipping", (object)GearSetting.Disabled);
		d.Add("GearGroup.Arbalests\nFollowBedroll", (object)GearSetting.Disabled);
		d.Add("GearGroup.Atgeirs\nOffset", (object)new Vector3(-0.075f, 0.28f, 0f));
		d.Add("GearGroup.Atgeirs\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Atgeirs\nAngles", (object)new Vector3(2f, 0f, 3f));
		d.Add("GearGroup.Atgeirs\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.Atgeirs\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.Atgeirs\nFixedMount", (object)GearSetting.Disabled);
		d.Add("GearGroup.Atgeirs\nPreventClipping", (object)GearSetting.Enabled);
		d.Add("GearGroup.Atgeirs\nFollowBedroll", (object)GearSetting.Disabled);
		// Literals such as 0.11000001f and -0.6700001f are float values kept exactly as written.
		// Rounding them changes the default that a new entry receives.
		d.Add("GearGroup.Axes\nOffset", (object)new Vector3(0.11000001f, -0.6700001f, 0.059999995f));
		// For Axes and Maces, the sway pivot y is close to the negated offset y (0.62 against
		// -0.67, and 0.45 against -0.45). Change the two together to keep that relation.
		d.Add("GearGroup.Axes\nSwayPivotOffset", (object)new Vector3(-0.08999999f, 0.6200001f, -0.05f));
		d.Add("GearGroup.Axes\nAngles", (object)new Vector3(0f, 0f, 180f));
		d.Add("GearGroup.Axes\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.Axes\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.Axes\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.Axes\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.Axes\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.Bows\nOffset", (object)new Vector3(-0.02f, 0.11999998f, 0.06999999f));
		d.Add("GearGroup.Bows\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Bows\nAngles", (object)new Vector3(-11f, 173f, -15f));
		d.Add("GearGroup.Bows\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.Bows\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.Bows\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.Bows\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.Bows\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.Bucklers\nOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Bucklers\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Bucklers\nAngles", (object)new Vector3(-6f, 0f, 0f));
		d.Add("GearGroup.Bucklers\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.Bucklers\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.Bucklers\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.Bucklers\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.Bucklers\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.Cultivators\nOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Cultivators\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Cultivators\nAngles", (object)new Vector3(0f, 0f, 0f));
		// Cultivators continues in Section50. Its remaining keys must not be added here as well,
		// or Add throws.
		d.Add("GearGroup.Cultivators\nSwayDegrees", (object)-1f);
	}

	private static void Section50(Dictionary<string, object> d)
	{
		d.Add("GearGroup.Cultivators\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.Cultivators\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.Cultivators\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.Cultivators\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.GrapplingTools\nOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.GrapplingTools\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.GrapplingTools\nAngles", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.GrapplingTools\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.GrapplingTools\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.GrapplingTools\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.GrapplingTools\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.GrapplingTools\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.Hammers\nOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Hammers\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Hammers\nAngles", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Hammers\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.Hammers\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.Hammers\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.Hammers\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.Hammers\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.Hoes\nOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Hoes\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Hoes\nAngles", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Hoes\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.Hoes\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.Hoes\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.Hoes\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.Hoes\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.Knives\nOffset", (object)new Vector3(0f, -0.059999995f, -0.01f));
		d.Add("GearGroup.Knives\nSwayPivotOffset", (object)new Vector3(0f, 0.03f, 0f));
		d.Add("GearGroup.Knives\nAngles", (object)new Vector3(-10f, 100f, 190f));
		d.Add("GearGroup.Knives\nSwayDegrees", (object)10f);
		d.Add("GearGroup.Knives\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.Knives\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.Knives\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.Knives\nFollowBedroll", (object)GearSetting.Disabled);
		d.Add("GearGroup.Maces\nOffset", (object)new Vector3(0.05f, -0.45000005f, 0.1f));
		d.Add("GearGroup.Maces\nSwayPivotOffset", (object)new Vector3(-0.111000024f, 0.45000005f, 0f));
		d.Add("GearGroup.Maces\nAngles", (object)new Vector3(0f, 0f, 185f));
		d.Add("GearGroup.Maces\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.Maces\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.Maces\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.Maces\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.Maces\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.OtherWeapons\nOffset", (object)new Vector3(0f, 0f, 0.06999999f));
		d.Add("GearGroup.OtherWeapons\nSwayPivotOffset", (object)new Vector3(0f, -0.14999999f, 0f));
		d.Add("GearGroup.OtherWeapons\nAngles", (object)new Vector3(3f, 0f, 191f));
		d.Add("GearGroup.OtherWeapons\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.OtherWeapons\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.OtherWeapons\nFixedMount", (object)GearSetting.Inherit);
	}

	private static void Section100(Dictionary<string, object> d)
	{
		d.Add("GearGroup.OtherWeapons\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.OtherWeapons\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.PairedAxes\nOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.PairedAxes\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.PairedAxes\nAngles", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.PairedAxes\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.PairedAxes\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.PairedAxes\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.PairedAxes\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.PairedAxes\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.PairedKnives\nOffset", (object)new Vector3(0f, -0.29f, 0f));
		d.Add("GearGroup.PairedKnives\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.PairedKnives\nAngles", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.PairedKnives\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.PairedKnives\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.PairedKnives\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.PairedKnives\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.PairedKnives\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.Pickaxes\nOffset", (object)new Vector3(0.0060000005f, -0.034999993f, 0.067f));
		d.Add("GearGroup.Pickaxes\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Pickaxes\nAngles", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Pickaxes\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.Pickaxes\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.Pickaxes\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.Pickaxes\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.Pickaxes\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.Shields\nOffset", (object)new Vector3(0f, 0.08999999f, -0.01f));
		d.Add("GearGroup.Shields\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Shields\nAngles", (object)new Vector3(-5f, -180f, 0f));
		d.Add("GearGroup.Shields\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.Shields\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.Shields\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.Shields\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.Shields\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.SnowShovels\nOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.SnowShovels\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.SnowShovels\nAngles", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.SnowShovels\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.SnowShovels\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.SnowShovels\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.SnowShovels\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.SnowShovels\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.Spears\nOffset", (object)new Vector3(-0.049999997f, 0f, 0f));
		d.Add("GearGroup.Spears\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Spears\nAngles", (object)new Vector3(8f, 0f, 180f));
		d.Add("GearGroup.Spears\nSwayDegrees", (object)-1f);
		// Spears and TwoHandedHammers (1.5 and 0.5) are the only groups in these tables whose
		// SwayMultiplier is not 1.
		d.Add("GearGroup.Spears\nSwayMultiplier", (object)1.5f);
		d.Add("GearGroup.Spears\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.Spears\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.Spears\nFollowBedroll", (object)GearSetting.Inherit);
	}

	private static void Section150(Dictionary<string, object> d)
	{
		d.Add("GearGroup.Swords\nOffset", (object)new Vector3(0f, -0.04f, 0f));
		d.Add("GearGroup.Swords\nSwayPivotOffset", (object)new Vector3(0f, -0.06999999f, 0f));
		d.Add("GearGroup.Swords\nAngles", (object)new Vector3(-5f, 0f, 180f));
		d.Add("GearGroup.Swords\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.Swords\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.Swords\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.Swords\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.Swords\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.TowerShields\nOffset", (object)new Vector3(-0.109999985f, 0f, 0.059999995f));
		d.Add("GearGroup.TowerShields\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.TowerShields\nAngles", (object)new Vector3(-10f, 176f, 0f));
		d.Add("GearGroup.TowerShields\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.TowerShields\nSwayMultiplier", (object)1f);
		d.Add("GearGroup.TowerShields\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.TowerShields\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.TowerShields\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearGroup.TwoHandedHammers\nOffset", (object)new Vector3(-0.049999997f, -0.059999995f, 0.02f));
		d.Add("GearGroup.TwoHandedHammers\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		// Angles may be negative or above 180. They are stored as given, with no normalisation.
		d.Add("GearGroup.TwoHandedHammers\nAngles", (object)new Vector3(185f, -40f, -15f));
		d.Add("GearGroup.TwoHandedHammers\nSwayDegrees", (object)-1f);
		d.Add("GearGroup.TwoHandedHammers\nSwayMultiplier", (object)0.5f);
		d.Add("GearGroup.TwoHandedHammers\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearGroup.TwoHandedHammers\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearGroup.TwoHandedHammers\nFollowBedroll", (object)GearSetting.Inherit);
		// GearItem entries hold per-item values under a "GearItem." section prefix, separate from
		// the "GearGroup." sections. Most are all-zero vectors with Inherit settings.
		d.Add("GearItem.AtgeirBlackmetal\nOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirBlackmetal\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirBlackmetal\nAngles", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirBlackmetal\nSwayDegrees", (object)-1f);
		d.Add("GearItem.AtgeirBlackmetal\nSwayMultiplier", (object)1f);
		d.Add("GearItem.AtgeirBlackmetal\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirBlackmetal\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirBlackmetal\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirBronze\nOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirBronze\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirBronze\nAngles", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirBronze\nSwayDegrees", (object)-1f);
		d.Add("GearItem.AtgeirBronze\nSwayMultiplier", (object)1f);
		d.Add("GearItem.AtgeirBronze\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirBronze\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirBronze\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold\nOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirGold\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirGold\nAngles", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirGold\nSwayDegrees", (object)-1f);
		d.Add("GearItem.AtgeirGold\nSwayMultiplier", (object)1f);
		d.Add("GearItem.AtgeirGold\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold_BloodLightning\nOffset", (object)new Vector3(-0.03f, 0f, 0f));
		// This item's entries run on into Section200.
		d.Add("GearItem.AtgeirGold_BloodLightning\nSwayPivotOffset", (object)new Vector3(0f, -0.3899999f, 0.059999995f));
	}

	private static void Section200(Dictionary<string, object> d)
	{
		d.Add("GearItem.AtgeirGold_BloodLightning\nAngles", (object)new Vector3(10f, 275f, -15f));
		d.Add("GearItem.AtgeirGold_BloodLightning\nSwayDegrees", (object)-1f);
		d.Add("GearItem.AtgeirGold_BloodLightning\nSwayMultiplier", (object)1f);
		d.Add("GearItem.AtgeirGold_BloodLightning\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold_BloodLightning\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold_BloodLightning\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold_FrostFire\nOffset", (object)new Vector3(-0.01f, 0.01f, -0.03f));
		d.Add("GearItem.AtgeirGold_FrostFire\nSwayPivotOffset", (object)new Vector3(0.04f, -0.3999999f, 0.07999999f));
		d.Add("GearItem.AtgeirGold_FrostFire\nAngles", (object)new Vector3(8f, -87f, -15f));
		d.Add("GearItem.AtgeirGold_FrostFire\nSwayDegrees", (object)-1f);
		d.Add("GearItem.AtgeirGold_FrostFire\nSwayMultiplier", (object)1f);
		d.Add("GearItem.AtgeirGold_FrostFire\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold_FrostFire\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold_FrostFire\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirHimminAfl\nOffset", (object)new Vector3(-0.04f, 0.02f, 0f));
		d.Add("GearItem.AtgeirHimminAfl\nSwayPivotOffset", (object)new Vector3(0.04f, -0.45999983f, -0.03f));
		d.Add("GearItem.AtgeirHimminAfl\nAngles", (object)new Vector3(0f, 0f, -5f));
		d.Add("GearItem.AtgeirHimminAfl\nSwayDegrees", (object)-1f);
		d.Add("GearItem.AtgeirHimminAfl\nSwayMultiplier", (object)1f);
		d.Add("GearItem.AtgeirHimminAfl\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirHimminAfl\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirHimminAfl\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirIron\nOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirIron\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirIron\nAngles", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirIron\nSwayDegrees", (object)-1f);
		d.Add("GearItem.AtgeirIron\nSwayMultiplier", (object)1f);
		d.Add("GearItem.AtgeirIron\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirIron\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirIron\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirWood\nOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirWood\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirWood\nAngles", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirWood\nSwayDegrees", (object)-1f);
		d.Add("GearItem.AtgeirWood\nSwayMultiplier", (object)1f);
		d.Add("GearItem.AtgeirWood\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirWood\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearItem.AtgeirWood\nFollowBedroll", (object)GearSetting.Inherit);
		d.Add("GearItem.Axe1h_JotunWarrior\nOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.Axe1h_JotunWarrior\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.Axe1h_JotunWarrior\nAngles", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.Axe1h_JotunWarrior\nSwayDegrees", (object)-1f);
		d.Add("GearItem.Axe1h_JotunWarrior\nSwayMultiplier", (object)1f);
		d.Add("GearItem.Axe1h_JotunWarrior\nFixedMount", (object)GearSetting.Inherit);
		d.Add("GearItem.Axe1h_JotunWarrior\nPreventClipping", (object)GearSetting.Inherit);
		d.Add("GearItem.Axe1h_JotunWarrior\nFollowBedroll", (object)GearSetting.Inherit);
		// "Axe1h_JotunWarrior 1" is a separate section from "Axe1h_JotunWarrior". The ordinal key
		// keeps the trailing " 1", so each name gets its own entries.
		d.Add("GearItem.Axe1h_JotunWarrior 1\nOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.Axe1h_JotunWarrior 1\nSwayPivotOffset", (object)new Vector3(0f, 0f, 0f));
		d.Add("GearItem.Axe1h_JotunWarrior 1\nAngles", (object)new Vector3(0f, 0f, 0f));
		// The remaining keys for this section are added in a later Section method.
		d.Add("GearItem.Axe1h_JotunWarrior 1\nSwayDegrees", (object)-1f);
	}
}
