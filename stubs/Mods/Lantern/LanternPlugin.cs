// Stand-in for the lantern add-on: a lantern hung on the pack burns oil, goes with a dropped pack and keeps burning there.
using System;
using System.Collections.Generic;
using System.Globalization;
using BepInEx;
using OctoPack;
using UnityEngine;

namespace OctoPack_addon_Lantern
{
    [BepInPlugin(Guid, "OctoPack Lantern", "1.0.0")]
    [BepInDependency("OctoPack")]
    public class LanternPlugin : BaseUnityPlugin
    {
        public const string Guid = "OctoPack_addon_Lantern";
        public const string ItemKey = "OctoPack_addon_Lantern.Item.v1", EquippedKey = "OctoPack_addon_Lantern.Equipped.v1", OilKey = "OctoPack_addon_Lantern.Oil.v1";
        public static readonly Dictionary<ItemDrop.ItemData, float> oil = new Dictionary<ItemDrop.ItemData, float>();
        public static readonly Dictionary<Transform, Dropped> dropped = new Dictionary<Transform, Dropped>();

        public sealed class Dropped
        {
            public ItemDrop.ItemData Lantern;
            public Action Commit;
            public float Oil;
        }

        public void Awake()
        {
            BackpackPlugin.RegisterPortableVisuals(this, Hang, root => dropped.Remove(root));
        }

        public void Update()
        {
            Player player = Player.m_localPlayer;
            if (player) foreach (ItemDrop.ItemData item in player.GetInventory().GetAllItems()) if (Hung(item)) oil[item] = Oil(item) - Time.deltaTime;
            foreach (Dropped lantern in dropped.Values) lantern.Oil -= Time.deltaTime;
        }

        public static bool Hung(ItemDrop.ItemData item) => item.m_customData.ContainsKey(ItemKey) && item.m_customData.TryGetValue(EquippedKey, out string on) && on == "1";

        public static float Oil(ItemDrop.ItemData item)
        {
            if (oil.TryGetValue(item, out float live)) return live;
            return item.m_customData.TryGetValue(OilKey, out string saved) ? float.Parse(saved, CultureInfo.InvariantCulture) : 100f;
        }

        public static string Text(float value) => value.ToString("R", CultureInfo.InvariantCulture);

        // Before the pack is packed: the live oil goes into the lantern items.
        public static void PreparePortablePack(Player player)
        {
            foreach (ItemDrop.ItemData item in player.GetInventory().GetAllItems()) if (oil.TryGetValue(item, out float live)) item.m_customData[OilKey] = Text(live);
        }

        public static bool IsPortablePackAccessory(Player player, ItemDrop.ItemData item) => Hung(item);

        // Before a dropped pack is picked up: the oil burnt on the ground goes back into its lantern.
        public static void FlushPortablePack(Transform root)
        {
            if (!dropped.TryGetValue(root, out Dropped lantern) || lantern.Commit == null) return;
            lantern.Lantern.m_customData[OilKey] = Text(lantern.Oil);
            lantern.Commit();
        }

        public static void Hang(Transform root, ItemDrop.ItemData pack, Inventory contents, Action commit)
        {
            ItemDrop.ItemData lantern = contents.GetAllItems().Find(Hung);
            if (lantern == null) dropped.Remove(root);
            else dropped[root] = new Dropped { Lantern = lantern, Commit = commit, Oil = Oil(lantern) };
        }
    }
}
