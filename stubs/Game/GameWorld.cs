// Stand-in for the game's world start (what the game's scene and prefabs provide): items, prefabs, recipes' station, bosses and players.
using System.Collections.Generic;
using UnityEngine;
using Type = ItemDrop.ItemData.ItemType;

public static partial class GameWorld
{
    public const long LocalPlayerID = 1001L;
    public static GameObject Main;
    public static Transform PrefabRoot;
    public static Material ItemMaterial;
    static long s_nextPeer;
    static Texture2D s_iconTexture;

    static partial void AddWorldPieces(List<GameObject> prefabs);
    static partial void BuildGui(Player player);

    public static Player Build()
    {
        ZDO.s_zdos.Clear();
        s_nextPeer = 2L;
        Words("KEY_Use", "E", "piece_workbench", "Workbench", "piece_use", "Use", "msg_added", "Added", "msg_newitem", "New item:",
            "msg_noroom", "Inventory full", "msg_youdied", "You died", "item_total", "Total", "item_quality", "Quality", "item_weight", "Weight",
            "item_crafter", "Crafter", "inventory_full", "Inventory full", "msg_crafted", "Crafted", "piece_tombstone_recovered", "Items recovered");
        Main = new GameObject("_GameMain");
        Main.AddComponent<ZNet>();
        Main.AddComponent<ZNetScene>();
        Main.AddComponent<ObjectDB>();
        Main.AddComponent<MessageHud>();
        PrefabRoot = new GameObject("_Prefabs").transform;
        PrefabRoot.gameObject.SetActive(false);
        // Every item, the workbench and the player body share this one material, whose texture is
        // a blank 4x4 one, so all models look alike, unlike the game's own textured models.
        ItemMaterial = new Material(Shader.Find("Standard")) { name = "item_mat" };
        s_iconTexture = new Texture2D(4, 4);
        ItemMaterial.mainTexture = s_iconTexture;

        List<GameObject> items = new List<GameObject>();
        foreach (string name in new[] { "DeerHide", "LeatherScraps", "BoneFragments", "Resin", "Wood", "HardAntler", "CryptKey", "Wishbone", "DragonTear", "YagluthDrop", "QueenDrop", "FaderDrop" })
            items.Add(Item(name, name == "CryptKey" || name == "Wishbone" ? Type.Utility : Type.Material, name == "CryptKey" || name == "Wishbone" ? 1 : 50, 0.5f, new Vector3(0.2f, 0.1f, 0.2f)));
        foreach (string name in new[] { "TrophyEikthyr", "TrophyTheElder", "TrophyBonemass", "TrophyDragonQueen", "TrophyGoblinKing", "TrophySeekerQueen", "TrophyFader" })
            items.Add(Item(name, Type.Trophy, 20, 2f, new Vector3(0.3f, 0.3f, 0.3f)));
        items.Add(Item("BeltStrength", Type.Utility, 1, 1f, new Vector3(0.3f, 0.1f, 0.3f)));
        items.Add(Item("DragonEgg", Type.Misc, 1, 200f, new Vector3(0.5f, 0.7f, 0.5f)));
        items.Add(Item("CapeDeerHide", Type.Shoulder, 1, 4f, new Vector3(0.5f, 0.8f, 0.03f)));
        items[items.Count - 1].GetComponent<ItemDrop>().m_itemData.m_shared.m_armor = 1f;
        items.Add(Item("SwordIron", Type.OneHandedWeapon, 1, 1.5f, new Vector3(0.06f, 0.9f, 0.02f)));
        items.Add(Item("AxeBronze", Type.OneHandedWeapon, 1, 2f, new Vector3(0.2f, 0.7f, 0.04f)));
        items.Add(Item("MaceIron", Type.OneHandedWeapon, 1, 2.5f, new Vector3(0.12f, 0.7f, 0.12f)));
        items.Add(Item("KnifeFlint", Type.OneHandedWeapon, 1, 0.3f, new Vector3(0.04f, 0.3f, 0.01f)));
        items.Add(Item("SpearBronze", Type.OneHandedWeapon, 1, 1.5f, new Vector3(0.04f, 1.6f, 0.04f)));
        items.Add(Item("AtgeirIron", Type.TwoHandedWeapon, 1, 3f, new Vector3(0.06f, 1.9f, 0.06f)));
        items.Add(Item("Battleaxe", Type.TwoHandedWeapon, 1, 3.5f, new Vector3(0.4f, 1.3f, 0.05f)));
        items.Add(Item("Bow", Type.Bow, 1, 1f, new Vector3(0.05f, 1.3f, 0.15f)));
        items.Add(Item("Hammer", Type.Tool, 1, 2f, new Vector3(0.15f, 0.5f, 0.08f)));
        items.Add(Item("Torch", Type.Torch, 1, 1f, new Vector3(0.06f, 0.6f, 0.06f)));
        items.Add(Item("ShieldWood", Type.Shield, 1, 4f, new Vector3(0.7f, 0.7f, 0.05f)));
        items.Add(Item("ShieldBanded", Type.Shield, 1, 6f, new Vector3(0.75f, 0.75f, 0.06f)));
        items.Add(Item("ShieldBronzeBuckler", Type.Shield, 1, 4f, new Vector3(0.45f, 0.45f, 0.05f)));
        items.Add(Item("AxeBerzerkr", Type.TwoHandedWeapon, 1, 3f, new Vector3(0.15f, 0.6f, 0.04f), true));
        items.Add(Item("KnifeSkollAndHati", Type.TwoHandedWeapon, 1, 1f, new Vector3(0.04f, 0.35f, 0.01f), true));

        List<GameObject> prefabs = new List<GameObject>(items);
        GameObject bench = NewPrefab("piece_workbench");
        bench.AddComponent<CraftingStation>().m_name = "$piece_workbench";
        Visual(bench.transform, "model", new Vector3(1.5f, 0.9f, 0.8f));
        prefabs.Add(bench);
        foreach (string name in new[] { "SwordIron", "MaceIron", "AtgeirIron", "KnifeFlint" })
        {
            Recipe recipe = ScriptableObject.CreateInstance<Recipe>();
            recipe.name = "Recipe_" + name;
            recipe.m_item = items.Find(item => item.name == name).GetComponent<ItemDrop>();
            recipe.m_craftingStation = bench.GetComponent<CraftingStation>();
            // Every recipe here costs just two Wood at the workbench, whereas the game's recipes
            // for these weapons also call for other materials, such as iron for the iron ones and
            // flint for the flint knife.
            recipe.m_resources = new[] { new Piece.Requirement { m_resItem = items.Find(item => item.name == "Wood").GetComponent<ItemDrop>(), m_amount = 2 } };
            ObjectDB.instance.m_recipes.Add(recipe);
        }
        string[,] bosses = { { "Eikthyr", "TrophyEikthyr", "HardAntler" }, { "gd_king", "TrophyTheElder", "CryptKey" }, { "Bonemass", "TrophyBonemass", "Wishbone" }, { "Dragon", "TrophyDragonQueen", "DragonTear" }, { "GoblinKing", "TrophyGoblinKing", "YagluthDrop" }, { "SeekerQueen", "TrophySeekerQueen", "QueenDrop" }, { "Fader", "TrophyFader", "FaderDrop" } };
        for (int i = 0; i < bosses.GetLength(0); i++)
        {
            GameObject boss = NewPrefab(bosses[i, 0]);
            CharacterDrop drops = boss.AddComponent<CharacterDrop>();
            for (int d = 1; d <= 2; d++) drops.m_drops.Add(new CharacterDrop.Drop { m_prefab = items.Find(item => item.name == bosses[i, d]) });
            prefabs.Add(boss);
        }
        AddWorldPieces(prefabs);
        ObjectDB.instance.m_items.AddRange(items);
        ZNetScene.instance.m_prefabs.AddRange(prefabs);

        Player player = SpawnPlayer("Player", true);
        BuildGui(player);
        return player;
    }

    public static GameObject NewPrefab(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(PrefabRoot, false);
        go.AddComponent<ZNetView>();
        return go;
    }

    static GameObject Item(string name, Type type, int stack, float weight, Vector3 size, bool paired = false)
    {
        GameObject go = NewPrefab(name);
        go.AddComponent<Rigidbody>();
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        go.AddComponent<ZSyncTransform>();
        go.AddComponent<Floating>().m_collider = box;
        ItemDrop drop = go.AddComponent<ItemDrop>();
        string token = "item_" + name.ToLowerInvariant();
        // Each icon is a sprite over the same blank 4x4 texture, named after the item, whereas the
        // game gives each item its own icon art.
        Sprite icon = Sprite.Create(s_iconTexture, new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f), 100f);
        icon.name = name;
        drop.m_itemData.m_shared = new ItemDrop.ItemData.SharedData { m_name = "$" + token, m_description = "$" + token + "_description", m_itemType = type, m_maxStackSize = stack, m_weight = weight, m_icons = new[] { icon } };
        drop.m_itemData.m_dropPrefab = go;
        Words(token, name, token + "_description", "A " + name + ".");
        Transform attach = new GameObject("attach").transform;
        attach.SetParent(go.transform, false);
        if (!paired) Visual(attach, "model", size);
        else
        {
            Mesh mesh = Visual(attach, "left", size).GetComponent<MeshFilter>().sharedMesh;
            Transform right = Visual(attach, "right", size);
            right.GetComponent<MeshFilter>().sharedMesh = mesh;
            attach.Find("left").localPosition = new Vector3(-0.2f, 0f, 0f);
            right.localPosition = new Vector3(0.2f, 0f, 0f);
        }
        return go;
    }

    static Transform Visual(Transform parent, string name, Vector3 size)
    {
        Transform t = new GameObject(name).transform;
        t.SetParent(parent, false);
        // Each visual is a plain box the size of the item's collider, built by Box, in place of
        // the game's modelled meshes.
        t.gameObject.AddComponent<MeshFilter>().sharedMesh = Box(name, size);
        t.gameObject.AddComponent<MeshRenderer>().sharedMaterial = ItemMaterial;
        return t;
    }

    public static Mesh Box(string name, Vector3 size)
    {
        Vector3 h = size * 0.5f;
        Mesh mesh = new Mesh { name = name };
        Vector3[] v = new Vector3[8];
        for (int i = 0; i < 8; i++) v[i] = new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
        mesh.vertices = v;
        mesh.triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 };
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        return mesh;
    }

    public static Player SpawnPlayer(string name, bool local)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = local ? Vector3.zero : new Vector3(3f * (s_nextPeer - 1), 0f, 4f);
        go.AddComponent<ZNetView>();
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        VisEquipment vis = go.AddComponent<VisEquipment>();
        BuildBody(go.transform, vis);
        Player player = go.AddComponent<Player>();
        player.m_tombstone = ZNetScene.instance.GetPrefab("Player_tombstone");
        if (local) go.AddComponent<PlayerController>();
        go.SetActive(true);
        player.SetPlayerID(local ? LocalPlayerID : LocalPlayerID + s_nextPeer, name);
        if (local) player.SetLocalPlayer();
        else player.m_nview.GetZDO().SetOwner(s_nextPeer++);
        return player;
    }

    public static Player Respawn()
    {
        Player old = Player.m_localPlayer;
        ZPackage data = new ZPackage();
        old.Save(data);
        string name = old.GetPlayerName();
        ZNetScene.instance.Destroy(old.gameObject);
        Player player = SpawnPlayer(name, true);
        data.SetPos(0);
        player.Load(data);
        return player;
    }

    static Transform Bone(string name, Transform parent, float x, float y, float z)
    {
        Transform t = new GameObject(name).transform;
        t.SetParent(parent, false);
        t.localPosition = new Vector3(x, y, z);
        return t;
    }

    public static void BuildBody(Transform root, VisEquipment vis)
    {
        Transform visual = Bone("Visual", root, 0f, 0f, 0f);
        Transform hips = Bone("Hips", Bone("Armature", visual, 0f, 0f, 0f), 0f, 1f, 0f);
        Transform spine = Bone("Spine", hips, 0f, 0.1f, 0f);
        Transform spine1 = Bone("Spine1", spine, 0f, 0.15f, 0f);
        Transform spine2 = Bone("Spine2", spine1, 0f, 0.15f, 0f);
        Transform head = Bone("Head", Bone("Neck", spine2, 0f, 0.15f, 0f), 0f, 0.1f, 0f);
        List<Transform> bones = new List<Transform> { hips, spine, spine1, spine2, head };
        foreach (string side in new[] { "Left", "Right" })
        {
            float s = side == "Left" ? -1f : 1f;
            Transform arm = Bone(side + "Arm", Bone(side + "Shoulder", spine2, 0.08f * s, 0.1f, 0f), 0.12f * s, 0f, 0f);
            Transform hand = Bone(side + "Hand", Bone(side + "ForeArm", arm, 0.25f * s, 0f, 0f), 0.25f * s, 0f, 0f);
            bones.AddRange(new[] { arm, hand });
            Transform attach = Bone(side + "Hand_Attach", hand, 0.08f * s, 0f, 0f);
            if (side == "Left") vis.m_leftHand = attach;
            else vis.m_rightHand = attach;
        }
        vis.m_backShield = Bone("BackShield_attach", spine2, 0f, 0f, -0.2f);
        vis.m_backMelee = Bone("BackOneHanded_attach", spine2, 0.1f, 0.05f, -0.15f);
        vis.m_backTwohandedMelee = Bone("BackTwohanded_attach", spine2, 0f, 0.1f, -0.15f);
        vis.m_backBow = Bone("BackBow_attach", spine2, -0.1f, 0.05f, -0.15f);
        vis.m_backTool = Bone("BackTool_attach", spine2, 0.12f, -0.1f, -0.15f);
        vis.m_backAtgeir = Bone("BackAtgeir_attach", spine2, 0f, 0f, -0.15f);
        vis.m_shoulder = Bone("Cape_attach", spine2, 0f, 0.1f, -0.12f);
        GameObject body = new GameObject("body");
        body.transform.SetParent(visual, false);
        vis.m_bodyModel = body.AddComponent<SkinnedMeshRenderer>();
        vis.m_bodyModel.sharedMesh = Box("body", new Vector3(0.45f, 1.8f, 0.3f));
        vis.m_bodyModel.bones = bones.ToArray();
        vis.m_bodyModel.sharedMesh.bindposes = bones.ConvertAll(bone => bone.worldToLocalMatrix * body.transform.localToWorldMatrix).ToArray();
        vis.m_bodyModel.rootBone = hips;
        vis.m_bodyModel.sharedMaterial = ItemMaterial;
    }

    static void Words(params string[] words)
    {
        for (int i = 0; i < words.Length; i += 2) Localization.instance.AddWord(words[i], words[i + 1]);
    }
}
