/*
 * Holds a fixed table of default settings and hands them to BepInEx config binding. Each key is a
 * section name and a key name joined with a newline. Value looks a joined key up and returns the
 * stored object only when it already has the requested type; otherwise it returns the caller's
 * fallback. The two Bind overloads go through Value, so a baked entry, when present and well
 * typed, replaces the fallback as the default given to ConfigFile.Bind. Build fills a fresh
 * ordinal dictionary by calling the Section methods in a fixed order, each adding its own run of
 * entries.
 */
using System;
using System.Collections.Generic;
using BepInEx.Configuration;
using UnityEngine;

namespace OctoPack;

internal static partial class BakedDefaults
{
	/// <summary>
	/// Returns the baked default for section/key, or fallback when there is none. The lookup key is
	/// section + "\n" + key, so Value("Appearance", "HideOwnCape", false) reads the entry
	/// "Appearance\nHideOwnCape" and yields true. A null section or key concatenates as an empty
	/// string, giving a key such as "\nHideOwnCape", which misses and returns the fallback.
	/// </summary>
	internal static T Value<T>(string section, string key, T fallback)
	{
		// The `is T` test needs the boxed object to be a T. Boxed numbers are not converted.
		// "Appearance\nTexturePixelSize" holds the int 4, so Value<int>(..., 0) returns 4, but
		// Value<float>(..., 0f) returns 0f. A stored null also fails the test.
		if (values.TryGetValue(section + "\n" + key, out var raw) && raw is T typed)
			return typed;
		// Reached both for an absent key and for a type mismatch. Nothing tells the caller which
		// happened, so a wrongly typed table entry silently behaves like a missing one.
		return fallback;
	}

	/// <summary>
	/// Binds a setting whose default is the baked value when one matches, else fallback. The same
	/// section and key go to both Value and file.Bind, so the table key and the config file
	/// location always agree. ConfigFile.Bind uses this default only when the file holds no saved
	/// value, so changing a baked value does not override settings users already have.
	/// </summary>
	internal static ConfigEntry<T> Bind<T>(ConfigFile file, string section, string key, T fallback, ConfigDescription description)
	{
		return file.Bind(section, key, Value(section, key, fallback), description);
	}

	/// <summary>
	/// Same as the ConfigDescription overload, but takes a plain string description. The default is
	/// resolved the same way through Value.
	/// </summary>
	internal static ConfigEntry<T> Bind<T>(ConfigFile file, string section, string key, T fallback, string description)
	{
		return file.Bind(section, key, Value(section, key, fallback), description);
	}

	/// <summary>
	/// Builds a new dictionary on every call; nothing here caches it. Dictionary.Add throws
	/// ArgumentException on a repeated key, so if any two Section methods add the same section/key
	/// pair, the whole build fails instead of one value overwriting the other.
	/// </summary>
	private static Dictionary<string, object> Build()
	{
		// The ordinal comparer makes lookups exact and case sensitive: "appearance\nhideowncape"
		// would not match "Appearance\nHideOwnCape". Keys must be spelled exactly as callers pass
		// them to Value.
		var entries = new Dictionary<string, object>(StringComparer.Ordinal);
		// The number in each Section name matches the count of entries added before it. Section0
		// adds 50 entries, so Section50 begins at entry 50, and so on. A group's keys can run
		// across two methods.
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
		// The caller gets sole ownership of the returned dictionary; its values are boxed objects
		// that Value later unboxes by exact type.
		return entries;
	}

	/// <summary>
	/// Adds the first 50 entries: the Appearance, CraftingSearch and Gameplay switches, then the
	/// gear groups from Arbalests through part of Cultivators.
	/// </summary>
	private static void Section0(Dictionary<string, object> d)
	{
		d.Add("Appearance\nHideOwnCape", true);
		// The two pixel sizes are stored as int and TexturePixelSize is 4 here. They must be read
		// with Value<int>; any other numeric T falls back, as traced in Value.
		d.Add("Appearance\nKeepsakeTexturePixelSize", 8);
		d.Add("Appearance\nTexturePixelSize", 4);
		d.Add("Appearance\nPackCastShadows", false);
		d.Add("CraftingSearch\nEnabled", true);
		d.Add("Gameplay\nInventoryBenefits", true);
		// Every gear group and gear item gets the same eight keys: Offset, SwayPivotOffset and
		// Angles as Vector3, SwayDegrees and SwayMultiplier as float, and FixedMount,
		// PreventClipping and FollowBedroll as GearSetting. Vector3 is a struct, so each read
		// through Value unboxes its own copy.
		d.Add("GearGroup.Arbalests\nOffset", new Vector3(-0.01f, 0f, 0.05f));
		d.Add("GearGroup.Arbalests\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Arbalests\nAngles", new Vector3(360f, 0f, 20f));
		// The f suffix matters. A literal written as 3 would box an int and make Value<float>
		// return the fallback. Arbalests use 3 here, while most entries use -1.
		d.Add("GearGroup.Arbalests\nSwayDegrees", 3f);
		d.Add("GearGroup.Arbalests\nSwayMultiplier", 1f);
		// Arbalests set all three GearSetting keys to Disabled explicitly, where most groups use
		// Inherit.
		d.Add("GearGroup.Arbalests\nFixedMount", GearSetting.Disabled);
		d.Add("GearGroup.Arbalests\nPreventClipping", GearSetting.Disabled);
		d.Add("GearGroup.Arbalests\nFollowBedroll", GearSetting.Disabled);
		d.Add("GearGroup.Atgeirs\nOffset", new Vector3(-0.075f, 0.28f, 0f));
		d.Add("GearGroup.Atgeirs\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Atgeirs\nAngles", new Vector3(2f, 0f, 3f));
		d.Add("GearGroup.Atgeirs\nSwayDegrees", -1f);
		d.Add("GearGroup.Atgeirs\nSwayMultiplier", 1f);
		d.Add("GearGroup.Atgeirs\nFixedMount", GearSetting.Disabled);
		// Atgeirs set PreventClipping to Enabled but keep FixedMount and FollowBedroll Disabled.
		d.Add("GearGroup.Atgeirs\nPreventClipping", GearSetting.Enabled);
		d.Add("GearGroup.Atgeirs\nFollowBedroll", GearSetting.Disabled);
		d.Add("GearGroup.Axes\nOffset", new Vector3(0.11000001f, -0.6700001f, 0.059999995f));
		d.Add("GearGroup.Axes\nSwayPivotOffset", new Vector3(-0.08999999f, 0.6200001f, -0.05f));
		d.Add("GearGroup.Axes\nAngles", new Vector3(0f, 0f, 180f));
		d.Add("GearGroup.Axes\nSwayDegrees", -1f);
		d.Add("GearGroup.Axes\nSwayMultiplier", 1f);
		d.Add("GearGroup.Axes\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.Axes\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.Axes\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.Bows\nOffset", new Vector3(-0.02f, 0.11999998f, 0.06999999f));
		d.Add("GearGroup.Bows\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Bows\nAngles", new Vector3(-11f, 173f, -15f));
		d.Add("GearGroup.Bows\nSwayDegrees", -1f);
		d.Add("GearGroup.Bows\nSwayMultiplier", 1f);
		d.Add("GearGroup.Bows\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.Bows\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.Bows\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.Bucklers\nOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Bucklers\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Bucklers\nAngles", new Vector3(-6f, 0f, 0f));
		d.Add("GearGroup.Bucklers\nSwayDegrees", -1f);
		d.Add("GearGroup.Bucklers\nSwayMultiplier", 1f);
		d.Add("GearGroup.Bucklers\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.Bucklers\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.Bucklers\nFollowBedroll", GearSetting.Inherit);
		// The Cultivators group starts here with four keys; its SwayMultiplier and three
		// GearSetting keys are added at the top of Section50. Because everything lands in one
		// dictionary, the split does not affect lookups.
		d.Add("GearGroup.Cultivators\nOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Cultivators\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Cultivators\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Cultivators\nSwayDegrees", -1f);
	}

	/// <summary>
	/// Adds entries 50 to 99. It finishes Cultivators, then adds GrapplingTools, Hammers, Hoes,
	/// Knives, Maces and the first six keys of OtherWeapons.
	/// </summary>
	private static void Section50(Dictionary<string, object> d)
	{
		d.Add("GearGroup.Cultivators\nSwayMultiplier", 1f);
		d.Add("GearGroup.Cultivators\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.Cultivators\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.Cultivators\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.GrapplingTools\nOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.GrapplingTools\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.GrapplingTools\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.GrapplingTools\nSwayDegrees", -1f);
		d.Add("GearGroup.GrapplingTools\nSwayMultiplier", 1f);
		d.Add("GearGroup.GrapplingTools\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.GrapplingTools\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.GrapplingTools\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.Hammers\nOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Hammers\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Hammers\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Hammers\nSwayDegrees", -1f);
		d.Add("GearGroup.Hammers\nSwayMultiplier", 1f);
		d.Add("GearGroup.Hammers\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.Hammers\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.Hammers\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.Hoes\nOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Hoes\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Hoes\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Hoes\nSwayDegrees", -1f);
		d.Add("GearGroup.Hoes\nSwayMultiplier", 1f);
		d.Add("GearGroup.Hoes\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.Hoes\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.Hoes\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.Knives\nOffset", new Vector3(0f, -0.059999995f, -0.01f));
		d.Add("GearGroup.Knives\nSwayPivotOffset", new Vector3(0f, 0.03f, 0f));
		d.Add("GearGroup.Knives\nAngles", new Vector3(-10f, 100f, 190f));
		// Knives use a SwayDegrees of 10 instead of the common -1.
		d.Add("GearGroup.Knives\nSwayDegrees", 10f);
		d.Add("GearGroup.Knives\nSwayMultiplier", 1f);
		d.Add("GearGroup.Knives\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.Knives\nPreventClipping", GearSetting.Inherit);
		// Knives set FollowBedroll to Disabled but leave FixedMount and PreventClipping at
		// Inherit, so one group can mix explicit and inherited settings.
		d.Add("GearGroup.Knives\nFollowBedroll", GearSetting.Disabled);
		d.Add("GearGroup.Maces\nOffset", new Vector3(0.05f, -0.45000005f, 0.1f));
		d.Add("GearGroup.Maces\nSwayPivotOffset", new Vector3(-0.111000024f, 0.45000005f, 0f));
		d.Add("GearGroup.Maces\nAngles", new Vector3(0f, 0f, 185f));
		d.Add("GearGroup.Maces\nSwayDegrees", -1f);
		d.Add("GearGroup.Maces\nSwayMultiplier", 1f);
		d.Add("GearGroup.Maces\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.Maces\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.Maces\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.OtherWeapons\nOffset", new Vector3(0f, 0f, 0.06999999f));
		d.Add("GearGroup.OtherWeapons\nSwayPivotOffset", new Vector3(0f, -0.14999999f, 0f));
		d.Add("GearGroup.OtherWeapons\nAngles", new Vector3(3f, 0f, 191f));
		d.Add("GearGroup.OtherWeapons\nSwayDegrees", -1f);
		d.Add("GearGroup.OtherWeapons\nSwayMultiplier", 1f);
		d.Add("GearGroup.OtherWeapons\nFixedMount", GearSetting.Inherit);
	}

	/// <summary>
	/// Adds entries 100 to 149. It finishes OtherWeapons, then adds PairedAxes, PairedKnives,
	/// Pickaxes, Shields, SnowShovels and Spears.
	/// </summary>
	private static void Section100(Dictionary<string, object> d)
	{
		d.Add("GearGroup.OtherWeapons\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.OtherWeapons\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.PairedAxes\nOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.PairedAxes\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.PairedAxes\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.PairedAxes\nSwayDegrees", -1f);
		d.Add("GearGroup.PairedAxes\nSwayMultiplier", 1f);
		d.Add("GearGroup.PairedAxes\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.PairedAxes\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.PairedAxes\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.PairedKnives\nOffset", new Vector3(0f, -0.29f, 0f));
		d.Add("GearGroup.PairedKnives\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.PairedKnives\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.PairedKnives\nSwayDegrees", -1f);
		d.Add("GearGroup.PairedKnives\nSwayMultiplier", 1f);
		d.Add("GearGroup.PairedKnives\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.PairedKnives\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.PairedKnives\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.Pickaxes\nOffset", new Vector3(0.0060000005f, -0.034999993f, 0.067f));
		d.Add("GearGroup.Pickaxes\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Pickaxes\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Pickaxes\nSwayDegrees", -1f);
		d.Add("GearGroup.Pickaxes\nSwayMultiplier", 1f);
		d.Add("GearGroup.Pickaxes\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.Pickaxes\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.Pickaxes\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.Shields\nOffset", new Vector3(0f, 0.08999999f, -0.01f));
		d.Add("GearGroup.Shields\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Shields\nAngles", new Vector3(-5f, -180f, 0f));
		d.Add("GearGroup.Shields\nSwayDegrees", -1f);
		d.Add("GearGroup.Shields\nSwayMultiplier", 1f);
		d.Add("GearGroup.Shields\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.Shields\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.Shields\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.SnowShovels\nOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.SnowShovels\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.SnowShovels\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.SnowShovels\nSwayDegrees", -1f);
		d.Add("GearGroup.SnowShovels\nSwayMultiplier", 1f);
		d.Add("GearGroup.SnowShovels\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.SnowShovels\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.SnowShovels\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.Spears\nOffset", new Vector3(-0.049999997f, 0f, 0f));
		d.Add("GearGroup.Spears\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.Spears\nAngles", new Vector3(8f, 0f, 180f));
		d.Add("GearGroup.Spears\nSwayDegrees", -1f);
		// Spears store 1.5f, one of the few SwayMultiplier values other than 1.
		d.Add("GearGroup.Spears\nSwayMultiplier", 1.5f);
		d.Add("GearGroup.Spears\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.Spears\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.Spears\nFollowBedroll", GearSetting.Inherit);
	}

	/// <summary>
	/// Adds entries 150 to 199. It adds the last gear groups, then starts the per-item GearItem
	/// entries, whose keys use the "GearItem." prefix instead of "GearGroup.".
	/// </summary>
	private static void Section150(Dictionary<string, object> d)
	{
		d.Add("GearGroup.Swords\nOffset", new Vector3(0f, -0.04f, 0f));
		d.Add("GearGroup.Swords\nSwayPivotOffset", new Vector3(0f, -0.06999999f, 0f));
		d.Add("GearGroup.Swords\nAngles", new Vector3(-5f, 0f, 180f));
		d.Add("GearGroup.Swords\nSwayDegrees", -1f);
		d.Add("GearGroup.Swords\nSwayMultiplier", 1f);
		d.Add("GearGroup.Swords\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.Swords\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.Swords\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.TowerShields\nOffset", new Vector3(-0.109999985f, 0f, 0.059999995f));
		d.Add("GearGroup.TowerShields\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.TowerShields\nAngles", new Vector3(-10f, 176f, 0f));
		d.Add("GearGroup.TowerShields\nSwayDegrees", -1f);
		d.Add("GearGroup.TowerShields\nSwayMultiplier", 1f);
		d.Add("GearGroup.TowerShields\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.TowerShields\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.TowerShields\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearGroup.TwoHandedHammers\nOffset", new Vector3(-0.049999997f, -0.059999995f, 0.02f));
		d.Add("GearGroup.TwoHandedHammers\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearGroup.TwoHandedHammers\nAngles", new Vector3(185f, -40f, -15f));
		d.Add("GearGroup.TwoHandedHammers\nSwayDegrees", -1f);
		// TwoHandedHammers store a SwayMultiplier of 0.5f.
		d.Add("GearGroup.TwoHandedHammers\nSwayMultiplier", 0.5f);
		d.Add("GearGroup.TwoHandedHammers\nFixedMount", GearSetting.Inherit);
		d.Add("GearGroup.TwoHandedHammers\nPreventClipping", GearSetting.Inherit);
		d.Add("GearGroup.TwoHandedHammers\nFollowBedroll", GearSetting.Inherit);
		// Most GearItem entries hold zero vectors, -1 sway degrees, a multiplier of 1 and Inherit
		// throughout. They are still added, so each has a key present, and Value returns these
		// baked values instead of the caller's fallback.
		d.Add("GearItem.AtgeirBlackmetal\nOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirBlackmetal\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirBlackmetal\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirBlackmetal\nSwayDegrees", -1f);
		d.Add("GearItem.AtgeirBlackmetal\nSwayMultiplier", 1f);
		d.Add("GearItem.AtgeirBlackmetal\nFixedMount", GearSetting.Inherit);
		d.Add("GearItem.AtgeirBlackmetal\nPreventClipping", GearSetting.Inherit);
		d.Add("GearItem.AtgeirBlackmetal\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearItem.AtgeirBronze\nOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirBronze\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirBronze\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirBronze\nSwayDegrees", -1f);
		d.Add("GearItem.AtgeirBronze\nSwayMultiplier", 1f);
		d.Add("GearItem.AtgeirBronze\nFixedMount", GearSetting.Inherit);
		d.Add("GearItem.AtgeirBronze\nPreventClipping", GearSetting.Inherit);
		d.Add("GearItem.AtgeirBronze\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold\nOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirGold\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirGold\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirGold\nSwayDegrees", -1f);
		d.Add("GearItem.AtgeirGold\nSwayMultiplier", 1f);
		d.Add("GearItem.AtgeirGold\nFixedMount", GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold\nPreventClipping", GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold\nFollowBedroll", GearSetting.Inherit);
		// AtgeirGold_BloodLightning starts here with its Offset and SwayPivotOffset; its remaining
		// six keys are added at the top of Section200.
		d.Add("GearItem.AtgeirGold_BloodLightning\nOffset", new Vector3(-0.03f, 0f, 0f));
		d.Add("GearItem.AtgeirGold_BloodLightning\nSwayPivotOffset", new Vector3(0f, -0.3899999f, 0.059999995f));
	}

	/// <summary>
	/// Adds entries 200 to 249. It finishes AtgeirGold_BloodLightning, then adds the other atgeir
	/// items and the Axe1h_JotunWarrior entries.
	/// </summary>
	private static void Section200(Dictionary<string, object> d)
	{
		// An Angles component of 275 is stored as written. Nothing here wraps angles into any
		// range.
		d.Add("GearItem.AtgeirGold_BloodLightning\nAngles", new Vector3(10f, 275f, -15f));
		d.Add("GearItem.AtgeirGold_BloodLightning\nSwayDegrees", -1f);
		d.Add("GearItem.AtgeirGold_BloodLightning\nSwayMultiplier", 1f);
		d.Add("GearItem.AtgeirGold_BloodLightning\nFixedMount", GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold_BloodLightning\nPreventClipping", GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold_BloodLightning\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold_FrostFire\nOffset", new Vector3(-0.01f, 0.01f, -0.03f));
		d.Add("GearItem.AtgeirGold_FrostFire\nSwayPivotOffset", new Vector3(0.04f, -0.3999999f, 0.07999999f));
		d.Add("GearItem.AtgeirGold_FrostFire\nAngles", new Vector3(8f, -87f, -15f));
		d.Add("GearItem.AtgeirGold_FrostFire\nSwayDegrees", -1f);
		d.Add("GearItem.AtgeirGold_FrostFire\nSwayMultiplier", 1f);
		d.Add("GearItem.AtgeirGold_FrostFire\nFixedMount", GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold_FrostFire\nPreventClipping", GearSetting.Inherit);
		d.Add("GearItem.AtgeirGold_FrostFire\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearItem.AtgeirHimminAfl\nOffset", new Vector3(-0.04f, 0.02f, 0f));
		d.Add("GearItem.AtgeirHimminAfl\nSwayPivotOffset", new Vector3(0.04f, -0.45999983f, -0.03f));
		d.Add("GearItem.AtgeirHimminAfl\nAngles", new Vector3(0f, 0f, -5f));
		d.Add("GearItem.AtgeirHimminAfl\nSwayDegrees", -1f);
		d.Add("GearItem.AtgeirHimminAfl\nSwayMultiplier", 1f);
		d.Add("GearItem.AtgeirHimminAfl\nFixedMount", GearSetting.Inherit);
		d.Add("GearItem.AtgeirHimminAfl\nPreventClipping", GearSetting.Inherit);
		d.Add("GearItem.AtgeirHimminAfl\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearItem.AtgeirIron\nOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirIron\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirIron\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirIron\nSwayDegrees", -1f);
		d.Add("GearItem.AtgeirIron\nSwayMultiplier", 1f);
		d.Add("GearItem.AtgeirIron\nFixedMount", GearSetting.Inherit);
		d.Add("GearItem.AtgeirIron\nPreventClipping", GearSetting.Inherit);
		d.Add("GearItem.AtgeirIron\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearItem.AtgeirWood\nOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirWood\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirWood\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.AtgeirWood\nSwayDegrees", -1f);
		d.Add("GearItem.AtgeirWood\nSwayMultiplier", 1f);
		d.Add("GearItem.AtgeirWood\nFixedMount", GearSetting.Inherit);
		d.Add("GearItem.AtgeirWood\nPreventClipping", GearSetting.Inherit);
		d.Add("GearItem.AtgeirWood\nFollowBedroll", GearSetting.Inherit);
		d.Add("GearItem.Axe1h_JotunWarrior\nOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.Axe1h_JotunWarrior\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.Axe1h_JotunWarrior\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.Axe1h_JotunWarrior\nSwayDegrees", -1f);
		d.Add("GearItem.Axe1h_JotunWarrior\nSwayMultiplier", 1f);
		d.Add("GearItem.Axe1h_JotunWarrior\nFixedMount", GearSetting.Inherit);
		d.Add("GearItem.Axe1h_JotunWarrior\nPreventClipping", GearSetting.Inherit);
		d.Add("GearItem.Axe1h_JotunWarrior\nFollowBedroll", GearSetting.Inherit);
		// "Axe1h_JotunWarrior 1", with its space and trailing 1, is a separate key from
		// "Axe1h_JotunWarrior" under ordinal comparison. Both get their own entries, and a lookup
		// must use the exact spelling.
		d.Add("GearItem.Axe1h_JotunWarrior 1\nOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.Axe1h_JotunWarrior 1\nSwayPivotOffset", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.Axe1h_JotunWarrior 1\nAngles", new Vector3(0f, 0f, 0f));
		d.Add("GearItem.Axe1h_JotunWarrior 1\nSwayDegrees", -1f);
	}
}
