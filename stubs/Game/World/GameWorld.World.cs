// Stand-in for the game's world-piece prefabs (armor stand, tombstone, chest, crypt door): the world-piece part of GameWorld.Build.
using System.Collections.Generic;
using UnityEngine;
using Type = ItemDrop.ItemData.ItemType;

public static partial class GameWorld
{
    static partial void AddWorldPieces(List<GameObject> prefabs)
    {
        Words("piece_armorstand", "Armor stand", "piece_chestwood", "Chest", "piece_tombstone", "Tombstone");

        GameObject stand = NewPrefab("ArmorStand");
        stand.AddComponent<WearNTear>();
        VisEquipment vis = stand.AddComponent<VisEquipment>();
        vis.m_isArmorStand = true;
        BuildBody(stand.transform, vis);
        ArmorStand armorStand = stand.AddComponent<ArmorStand>();
        foreach (Type type in new[] { Type.Shoulder, Type.OneHandedWeapon, Type.Shield })
        {
            GameObject slot = new GameObject(type + "Slot");
            slot.transform.SetParent(stand.transform, false);
            slot.AddComponent<BoxCollider>();
            armorStand.m_slots.Add(new ArmorStand.ArmorStandSlot { m_switch = slot.AddComponent<Switch>(), m_slot = type });
        }
        prefabs.Add(stand);

        prefabs.Add(ContainerPiece("piece_chest_wood", "$piece_chestwood", 5, 2));
        GameObject grave = ContainerPiece("Player_tombstone", "$piece_tombstone", 8, 4);
        grave.AddComponent<TombStone>();
        prefabs.Add(grave);

        GameObject gate = NewPrefab("dungeon_sunkencrypt_irongate");
        Visual(gate.transform, "model", new Vector3(2f, 3f, 0.2f));
        gate.AddComponent<Door>().m_keyItem = prefabs.Find(p => p.name == "CryptKey").GetComponent<ItemDrop>();
        prefabs.Add(gate);
    }

    static GameObject ContainerPiece(string name, string label, int width, int height)
    {
        GameObject go = NewPrefab(name);
        Visual(go.transform, "model", new Vector3(1f, 0.8f, 0.6f));
        Container container = go.AddComponent<Container>();
        container.m_name = label;
        container.m_width = width;
        container.m_height = height;
        return go;
    }
}
