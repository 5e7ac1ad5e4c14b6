// Jobs 14, 15 and 20: portable packs, the armor stand and the public API.
using System.Linq;
using UnityEngine;
using Xunit;

namespace OctoPack.Tests
{
    public class PortablePackTests
    {
        /// <summary>
        /// Renders a pack's stored cargo as comma-joined "namexstack@gridPos" entries so a test can
        /// compare all the contents in one string. For example, 10 Wood in cargo cell (2,0) reads
        /// "$item_woodx10@(2, 0)". PackCargo.Open reads the cargo from the pack item itself, so
        /// this works the same on a dropped, hung or reloaded pack.
        /// </summary>
        static string Cargo(ItemDrop.ItemData pack) => string.Join(",", PackCargo.Open(pack).GetAllItems().Select(i => i.m_shared.m_name + "x" + i.m_stack + "@" + i.m_gridPos));

        /// <summary>A worn tier-1 pack with 10 Wood in its first backpack row (cell 2,4), dropped with Shift+R.</summary>
        static ItemDrop DropLoadedPack(Player player)
        {
            Host.EquipPack(player, 1);
            Host.Add(player.GetInventory(), "Wood", 10, 2, 4);
            Host.Press(KeyCode.R, KeyCode.LeftShift);
            // Single() fails the test unless the one Shift+R press leaves exactly one dropped
            // pack.
            return Host.DroppedPacks().Single();
        }

        [Fact]
        public void ShiftRDropsTheWornPackWithItsContents()
        {
            Player player = Host.Start();
            Host.EquipPack(player, 1);
            Inventory inv = player.GetInventory();
            ItemDrop.ItemData resin = Host.Add(inv, "Resin", 5, 0, 0);
            Host.Add(inv, "Wood", 10, 2, 4);
            // The inventory is shown first, so the first Shift+R press happens with it open and
            // must drop nothing. Only the press after Hide drops the pack.
            InventoryGui.instance.Show(null);
            Host.Press(KeyCode.R, KeyCode.LeftShift);
            Assert.Empty(Host.DroppedPacks());
            InventoryGui.instance.Hide();
            Host.Press(KeyCode.R, KeyCode.LeftShift);
            ItemDrop drop = Host.DroppedPacks().Single();
            Assert.Null(BackpackPlugin.GetEquippedPack(player));
            // Only the Resin in the main grid stays behind. The Wood in the backpack row leaves
            // the player's inventory together with the pack.
            Assert.Equal(new[] { resin }, inv.GetAllItems());
            // The Wood was at player cell (2,4), the first backpack row, and is stored at cargo
            // cell (2,0). Cargo rows therefore count from the first backpack row: row 4 becomes 4
            // − 4 = 0.
            Assert.Equal("$item_woodx10@(2, 0)", Cargo(drop.m_itemData));
            Rigidbody body = drop.GetComponent<Rigidbody>();
            Assert.NotNull(drop.GetComponent<DroppedPackPhysics>());
            // The body is not kinematic, and the drop's height must be lower after three steps, so
            // the pack falls under physics.
            Assert.False(body.isKinematic);
            float y = drop.transform.position.y;
            Host.Step(3);
            Assert.True(drop.transform.position.y < y);
            Assert.NotNull(drop.GetComponent<PortablePackVisual>());
            Assert.NotNull(BackpackPlugin.GetWorldPackRoot(drop));
            // Auto pickup is off, so walking over the dropped pack does not take it.
            Assert.False(drop.m_autoPickup);
            // Buoyancy reads the bag box while the pack's shape is on, and the drop's own box again once it is removed.
            Floating floating = drop.GetComponent<Floating>();
            BoxCollider own = drop.GetComponent<BoxCollider>();
            Assert.NotSame(own, floating.m_collider);
            // With the pack's shape component destroyed, one step later Floating must use the
            // drop's own box again, and that box must be enabled.
            Object.Destroy(drop.GetComponent<DroppedPackPhysics>());
            Host.Step();
            Assert.Same(own, floating.m_collider);
            Assert.True(own.enabled);
        }

        [Fact]
        public void LoadedPackStaysOutOfInventoriesNeverDespawnsAndPickupReequipsIt()
        {
            Player player = Host.Start();
            ItemDrop drop = DropLoadedPack(player);
            ItemDrop.ItemData loaded = drop.m_itemData;
            Inventory inv = player.GetInventory(), chest = new Inventory("chest", null, 5, 2);
            // The chest refuses the loaded pack through each add path tried here: CanAddItem,
            // AddItem without and with a grid cell, and MoveItemToThis from the player's
            // inventory.
            Assert.False(chest.CanAddItem(loaded));
            Assert.False(chest.AddItem(loaded));
            Assert.False(chest.AddItem(loaded, 1, 0, 0));
            Assert.False(chest.MoveItemToThis(inv, loaded));
            Assert.Empty(chest.GetAllItems());
            // The freshly equipped tier-0 pack is accepted, so the refusal is specific to the
            // loaded pack and not to packs in general.
            ItemDrop.ItemData other = Host.EquipPack(player, 0);
            Assert.True(chest.CanAddItem(other));
            // log and plain are control drops that must be gone after the long step while the
            // loaded pack remains. plain is even marked as a tier-0 pack and still despawns.
            GameObject log = Object.Instantiate(ObjectDB.instance.GetItemPrefab("Wood"));
            GameObject plain = Object.Instantiate(ObjectDB.instance.GetItemPrefab("BeltStrength"));
            PackItems.Mark(plain.GetComponent<ItemDrop>().m_itemData, 0);
            Host.Step(2);
            // One large engine step of 4000 is made so ordinary drops despawn. Assert.False and
            // Assert.True on these objects use Unity's boolean conversion, which is false once an
            // object is destroyed.
            Engine.Step(4000f);
            Host.Step();
            Assert.False(log);
            Assert.False(plain);
            Assert.True(drop);
            // Pickup is refused with the shown message while another pack is worn. UseItem on that
            // pack unequips it, and then the same pickup succeeds.
            Assert.False(player.Pickup(drop.gameObject, true, false));
            Assert.Contains("Take off your current backpack before picking up another.", Host.Messages);
            player.UseItem(inv, other, true);
            Assert.Null(BackpackPlugin.GetEquippedPack(player));
            Assert.True(player.Pickup(drop.gameObject, true, false));
            Host.Step();
            Assert.False(drop);
            // Pickup equips the pack instead of storing it: tier 1 is worn again, the Wood is back
            // at player cell (2,4) in a backpack slot, and the pack no longer reports stored
            // cargo.
            Assert.Equal(1, PackItems.Tier(BackpackPlugin.GetEquippedPack(player)));
            ItemDrop.ItemData wood = inv.GetItemAt(2, 4);
            Assert.Equal(10, wood.m_stack);
            Assert.True(BackpackPlugin.IsBackpackSlot(player, wood));
            Assert.False(PackCargo.Loaded(BackpackPlugin.GetEquippedPack(player)));
        }

        [Fact]
        public void HeadlessHostKeepsALoadedPacksDataAndPhysicsWithoutAVisual()
        {
            Host.Start(headless: true);
            ItemDrop drop = Object.Instantiate(ObjectDB.instance.GetItemPrefab("BeltStrength")).GetComponent<ItemDrop>();
            ItemDrop.ItemData pack = drop.m_itemData;
            // A belt prefab is marked as a tier-1 pack and given cargo directly, so no player
            // takes part in this test.
            PackItems.Mark(pack, 1);
            Inventory cargo = new Inventory("cargo", null, 8, 1);
            // The final assertion shows this Wood at cargo cell (0, 0), so the numbers after the
            // stack do not choose a grid cell.
            cargo.AddItem("Wood", 10, 1, 0, 0L, "");
            PackCargo.Store(pack, cargo);
            Host.Step(2);
            Engine.Step(4000f);
            Host.Step(2);
            // On a headless host the loaded drop survives the long step and keeps its physics with
            // auto pickup off. It gets neither the DroppedPack nor the visual component.
            Assert.True(drop);
            Assert.NotNull(drop.GetComponent<DroppedPackPhysics>());
            Assert.False(drop.m_autoPickup);
            Assert.Null(drop.GetComponent<DroppedPack>());
            Assert.Null(drop.GetComponent<PortablePackVisual>());
            ItemDrop.ItemData saved = new ItemDrop.ItemData();
            // Loading a fresh item from the drop's ZDO proves the cargo is written into network
            // data, not only kept on the live object.
            ItemDrop.LoadFromZDO(saved, drop.GetComponent<ZNetView>().GetZDO());
            Assert.Equal("$item_woodx10@(0, 0)", Cargo(saved));
        }
        /// <summary>
        /// Spawns an armor stand at the given position and runs one step before handing it to the
        /// test.
        /// </summary>
        static ArmorStand Stand(Vector3 position)
        {
            ArmorStand stand = Object.Instantiate(ZNetScene.instance.GetPrefab("ArmorStand"), position, Quaternion.identity).GetComponent<ArmorStand>();
            Host.Step();
            return stand;
        }

        /// <summary>
        /// Shift is held only around Interact and released before the step, so only the interaction
        /// itself sees Shift. The result is Interact's return value.
        /// </summary>
        static bool ShiftUse(Switch trigger, Player player)
        {
            Input.SetKey(KeyCode.LeftShift, true);
            bool used = trigger.Interact(player, false, false);
            Input.SetKey(KeyCode.LeftShift, false);
            Host.Step();
            return used;
        }

        /// <summary>
        /// Reads the pack a stand holds from its ZDO string under PackArmorStand.Key. An empty
        /// string means no pack; otherwise the data is loaded into a 1×1 inventory and its single
        /// item is returned.
        /// </summary>
        static ItemDrop.ItemData Held(ArmorStand stand)
        {
            string data = stand.GetComponent<ZNetView>().GetZDO().GetString(PackArmorStand.Key, "");
            if (data == "") return null;
            Inventory inv = new Inventory("stand", null, 1, 1);
            inv.Load(new ZPackage(data), false);
            return inv.GetAllItems().Single();
        }

        [Fact]
        public void ShiftUseHangsTheWornPackOnTheStandAndTakesItBack()
        {
            Player player = Host.Start();
            Host.EquipPack(player, 1);
            Host.Add(player.GetInventory(), "Wood", 10, 2, 4);
            ArmorStand stand = Stand(new Vector3(0f, 0f, 2f));
            Switch trigger = stand.GetComponentInChildren<Switch>();
            Assert.Contains("Hang backpack (contents stay inside)", trigger.GetHoverText());
            // The stand's ZDO owner is set to 2 before hanging, and the hang must still succeed
            // and be readable from that ZDO.
            stand.GetComponent<ZNetView>().GetZDO().SetOwner(2L);
            Assert.True(ShiftUse(trigger, player));
            Assert.Contains("Backpack hung on armor stand.", Host.Messages);
            Assert.Null(BackpackPlugin.GetEquippedPack(player));
            // The inventory ends up empty because the Wood in the backpack row went onto the stand
            // along with the pack.
            Assert.Empty(player.GetInventory().GetAllItems());
            Assert.Equal("$item_woodx10@(2, 0)", Cargo(Held(stand)));
            // After forty steps the pack's visual must exist on the stand, two levels below the
            // stand's Spine1 bone.
            Host.Step(40);
            Transform shown = stand.GetComponentsInChildren<Transform>().Single(t => t.name == "OctoPack_PortableVisual");
            Assert.Equal("Spine1", shown.parent.parent.name);
            Assert.Contains("Remove backpack", trigger.GetHoverText());
            Assert.True(ShiftUse(trigger, player));
            Assert.Null(Held(stand));
            // Taking the pack back with Shift+use drops it rather than equipping it. It lands
            // within 0.1 of (0, 0.15, 2.8), which is 0.8 further along z than the stand at z = 2.
            ItemDrop drop = Host.DroppedPacks().Single();
            Assert.Equal("$item_woodx10@(2, 0)", Cargo(drop.m_itemData));
            Assert.True((drop.transform.position - new Vector3(0f, 0.15f, 2.8f)).magnitude < 0.1f);
            Host.Step(40);
            // Once the pack has left the stand, the stand's visual is destroyed, and the hover
            // text no longer mentions a backpack.
            Assert.False(shown);
            Assert.DoesNotContain("backpack", trigger.GetHoverText());
            // A spare tier-0 pack offered with UseItem hangs directly. The inventory then holds
            // nothing, and the stand reports tier 0.
            ItemDrop.ItemData spare = Host.AddPack(player, 0);
            Assert.True(trigger.UseItem(player, spare));
            Assert.Empty(player.GetInventory().GetAllItems());
            Assert.Equal(0, PackItems.Tier(Held(stand)));
        }

        [Fact]
        public void AFullStandRefusesAnotherPackAndDropsItsPackWhenDestroyed()
        {
            Player player = Host.Start();
            Host.EquipPack(player, 1);
            Inventory inv = player.GetInventory();
            Host.Add(inv, "Wood", 10, 2, 4);
            ArmorStand stand = Stand(new Vector3(0f, 0f, 2f));
            Switch trigger = stand.GetComponentInChildren<Switch>();
            // With the worn pack hung, a second pack offered to the stand is refused with a
            // message and stays in the inventory, although UseItem still returns true.
            Assert.True(ShiftUse(trigger, player));
            ItemDrop.ItemData spare = Host.AddPack(player, 0);
            Assert.True(trigger.UseItem(player, spare));
            Assert.Contains("This armor stand already holds a backpack.", Host.Messages);
            Assert.Contains(spare, inv.GetAllItems());
            // Removing the stand through WearNTear drops its hung tier-1 pack with the cargo
            // intact.
            stand.GetComponent<WearNTear>().Remove();
            Host.Step();
            Assert.False(stand);
            ItemDrop drop = Host.DroppedPacks().Single();
            Assert.Equal(1, PackItems.Tier(drop.m_itemData));
            Assert.Equal("$item_woodx10@(2, 0)", Cargo(drop.m_itemData));
        }
        [Fact]
        public void PublicCallsAnswerAndPortableHooksFollowADroppedPack()
        {
            Player player = Host.Start();
            ItemDrop.ItemData worn = Host.EquipPack(player, 1);
            Inventory inv = player.GetInventory();
            ItemDrop.ItemData resin = Host.Add(inv, "Resin", 5, 0, 0), wood = Host.Add(inv, "Wood", 10, 2, 4);
            Host.Step(3);
            Assert.Equal(worn, BackpackPlugin.GetEquippedPack(player));
            // The worn pack's root is the "OctoPack" transform directly under the Spine1 bone.
            Transform root = BackpackPlugin.GetPackRoot(player);
            Assert.Equal("OctoPack", root.name);
            Assert.Equal("Spine1", root.parent.name);
            // IsBackpackSlot is true for the Wood in the backpack row and false for the Resin at
            // (0,0).
            Assert.True(BackpackPlugin.IsBackpackSlot(player, wood));
            Assert.False(BackpackPlugin.IsBackpackSlot(player, resin));
            // VisualScale follows the Scale config entry live: 1.25 by default and 1 right after
            // the entry is set.
            Assert.Equal(1.25f, BackpackPlugin.VisualScale);
            Host.Plugin.Scale.Value = 1f;
            Assert.Equal(1f, BackpackPlugin.VisualScale);

            object early = new object(), late = new object();
            var refreshed = new System.Collections.Generic.List<string>();
            var released = new System.Collections.Generic.List<string>();
            // The refresh callback receives the visual root, the pack item, its cargo and a commit
            // delegate. The recorded line carries tier 1, the 10 Wood at cargo cell (2,0), and
            // whether commit is non-null.
            BackpackPlugin.RegisterPortableVisuals(early, (r, pack, contents, commit) => refreshed.Add("early " + r.name + " " + PackItems.Tier(pack) + " " + contents.GetItemAt(2, 0).m_stack + " " + (commit != null)), r => released.Add("early " + r.name));
            // After the drop, early is refreshed exactly once, for the OctoPack_PortableVisual
            // child of the drop.
            Host.Press(KeyCode.R, KeyCode.LeftShift);
            Host.Step(3);
            ItemDrop drop = Host.DroppedPacks().Single();
            Transform world = BackpackPlugin.GetWorldPackRoot(drop);
            Assert.Equal("OctoPack_PortableVisual", world.name);
            Assert.Equal(drop.transform, world.parent);
            Assert.Equal(new[] { "early OctoPack_PortableVisual 1 10 True" }, refreshed);
            // Registering late while a portable visual exists refreshes it at once, and
            // unregistering late releases it at once.
            BackpackPlugin.RegisterPortableVisuals(late, (r, pack, contents, commit) => refreshed.Add("late"), r => released.Add("late"));
            BackpackPlugin.UnregisterPortableVisuals(late);
            Assert.Equal("late", refreshed.Last());
            Assert.Equal(new[] { "late" }, released);
            // mark is the count after early's and late's refreshes. The check at the end expects
            // exactly one more refresh of early, with the same tier and Wood, before the test
            // ends.
            int mark = refreshed.Count;

            string profile = PortableContactProfile.Encode(new[] { PortableContactShape.Box(new Vector3(0f, 0.5f, 0.2f), Vector3.zero, new Vector3(0.1f, 0.2f, 0.1f)), PortableContactShape.Capsule(Vector3.zero, new Vector3(0f, 0.3f, 0f), 0.05f) });
            string pose = "1|0|1|1|0.5|1|0.3|-0.3|0|0|0|0|0|0|0";
            // A request with the short pose stores nothing in the item's custom data. The longer
            // pose is stored together with the profile.
            BackpackPlugin.RequestPortableContacts(world, profile, "1|0");
            Assert.False(drop.m_itemData.m_customData.ContainsKey(PortableContactProfile.DataKey));
            BackpackPlugin.RequestPortableContacts(world, profile, pose);
            ItemDrop.ItemData saved = new ItemDrop.ItemData();
            // Loading a fresh item from the drop's ZDO shows that both profile and pose are saved
            // in network data.
            ItemDrop.LoadFromZDO(saved, drop.GetComponent<ZNetView>().GetZDO());
            Assert.Equal(profile, saved.m_customData[PortableContactProfile.DataKey]);
            Assert.Equal(pose, saved.m_customData[PortableContactProfile.PoseKey]);
            // Each shape becomes a child collider named OctoPack_AttachmentContact, in profile
            // order. The box keeps its given size. The capsule from (0,0,0) to (0,0.3,0) with
            // radius 0.05 gets Unity height 0.3 + 2 × 0.05 = 0.4.
            Collider[] contacts = drop.GetComponentsInChildren<Collider>().Where(c => c.name == "OctoPack_AttachmentContact").ToArray();
            Assert.Equal(new Vector3(0.1f, 0.2f, 0.1f), ((BoxCollider)contacts[0]).size);
            Assert.Equal(0.4f, ((CapsuleCollider)contacts[1]).height, 4);

            Host.Step(40);
            // Picking up the drop tears down its portable visual: the world root is gone, and
            // early's release runs after late's earlier one.
            Assert.True(player.Pickup(drop.gameObject, true, false));
            Host.Step();
            Assert.Null(BackpackPlugin.GetWorldPackRoot(drop));
            Assert.Equal(new[] { "late", "early OctoPack_PortableVisual" }, released);
            Assert.Equal(new[] { "early OctoPack_PortableVisual 1 10 True" }, refreshed.Skip(mark));
            BackpackPlugin.UnregisterPortableVisuals(early);
        }
    }
}
