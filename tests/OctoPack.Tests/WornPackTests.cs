// Jobs 2, 3 and 4: the worn pack's rig, the stowed gear on the pack and the gear placement config,
// driven through the game's own visual update (VisEquipment.UpdateVisuals / AttachBackItem).
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace OctoPack.Tests
{
    public class WornPackTests
    {
        /// <summary>
        /// Starts a host with an optional config text and equips a pack, using EquipPack's default
        /// tier.
        /// </summary>
        static Player Worn(string config = null)
        {
            Player player = Host.Start(config: config);
            Host.EquipPack(player);
            return player;
        }

        /// <summary>
        /// Returns one section of the config file: its header line plus each following line up to
        /// the next line that starts with '['. Multiline makes ^ match at every line start.
        /// </summary>
        static string Section(string name) => Regex.Match(File.ReadAllText(Host.ConfigFile), @"^\[" + Regex.Escape(name) + @"\]\r?\n(?:(?!\[).*\r?\n?)*", RegexOptions.Multiline).Value;

        /// <summary>
        /// Writes a vector in the JSON form the config uses. For example, (0.02, 0.05, -0.03) gives
        /// {"x":0.02,"y":0.05,"z":-0.03}; Invariant keeps the decimal point independent of culture.
        /// </summary>
        static string Json(Vector3 v) => System.FormattableString.Invariant($"{{\"x\":{v.x},\"y\":{v.y},\"z\":{v.z}}}");

        // The middle of an item's meshes in pack space.
        static Vector3 Center(Transform item, Transform root)
        {
            // Each vertex goes to world space through its own filter's transform, then into the
            // root's local space. The mean of all vertices is returned.
            Vector3[] points = item.GetComponentsInChildren<MeshFilter>().SelectMany(f => f.sharedMesh.vertices.Select(v => root.InverseTransformPoint(f.transform.TransformPoint(v)))).ToArray();
            return points.Aggregate(Vector3.zero, (a, b) => a + b) / points.Length;
        }

        [Fact]
        public void PackInTheSlotGetsTheRigOnTheVisualUpdateAndLosesItWithThePack()
        {
            Player player = Host.Start();
            Host.Step(2);
            // No rig exists until a pack is worn.
            Assert.Null(player.GetComponent<BackpackRig>());
            ItemDrop.ItemData pack = Host.EquipPack(player);

            Transform root = BackpackPlugin.GetPackRoot(player);
            Assert.NotNull(root);
            Assert.NotNull(player.GetComponent<BackpackRig>());
            Assert.Equal("OctoPack", root.name);
            Assert.Equal("Spine1", root.parent.name);
            // The rig chain is root → BackpackAttach → BackpackSpring → BedrollSwing, with
            // BackpackBounce on the root.
            Transform attach = root.Find("BackpackAttach"), spring = attach.Find("BackpackSpring");
            Assert.NotNull(spring.Find("BedrollSwing"));
            Assert.NotNull(root.GetComponent<BackpackBounce>());
            // Each rigid part mesh of the asset must appear exactly once under the root with a
            // renderer.
            foreach (RigidPackPart part in Host.Plugin.Asset.RigidParts)
                Assert.Single(root.GetComponentsInChildren<MeshFilter>(true), f => f.sharedMesh == part.Mesh && f.GetComponent<MeshRenderer>());
            Assert.Contains("Backpack attached with mesh-based equipment mounts", Host.Log);
            Assert.Contains("Worn pack diagnostic: 1 root(s)", Host.Log);

            // UseItem on the worn pack unequips it. Two steps later the rig component is removed
            // and the root destroyed; root == null uses Unity's destroyed-object check.
            player.UseItem(player.GetInventory(), pack, true);
            Host.Step(2);
            Assert.Null(BackpackPlugin.GetPackRoot(player));
            Assert.Null(player.GetComponent<BackpackRig>());
            Assert.True(root == null);
        }

        [Fact]
        public void WalkingBouncesThePackAndSwingsTheBedrollUntilStill()
        {
            Player player = Worn();
            Transform root = BackpackPlugin.GetPackRoot(player);
            Transform spring = Host.Find(root, "BackpackSpring"), roll = Host.Find(root, "BedrollSwing");
            Vector3 springRest = spring.localPosition;
            Quaternion rollRest = roll.localRotation;
            // bounce and swing keep the largest offsets from rest seen over 90 walking steps.
            float bounce = 0f, swing = 0f;
            player.SetMoveDir(Vector3.forward);
            for (int i = 0; i < 90; i++)
            {
                Host.Step();
                bounce = Mathf.Max(bounce, (spring.localPosition - springRest).magnitude);
                swing = Mathf.Max(swing, Quaternion.Angle(roll.localRotation, rollRest));
            }
            // The log must report a speed of 4.xx m/s with exactly two decimals.
            Assert.Matches(@"Motion verified: speed=4\.\d\d m/s", Host.Log);
            Assert.True(bounce > 0.005f, "bounce " + bounce);
            Assert.True(swing > 2f, "bedroll " + swing);

            // After 150 still steps both parts must be back near rest: under 0.05 degrees and
            // under 0.0005 m.
            player.SetMoveDir(Vector3.zero);
            Host.Step(150);
            Assert.True(Quaternion.Angle(roll.localRotation, rollRest) < 0.05f);
            Assert.True((spring.localPosition - springRest).magnitude < 0.0005f);
        }

        [Fact]
        public void OtherPlayersPublishedPackGetsARigOnlyWhileShowOnOtherPlayersIsOn()
        {
            Player local = Worn();
            Player remote = GameWorld.SpawnPlayer("R", false);
            Host.Step(2);
            Assert.Null(BackpackPlugin.GetPackRoot(remote));
            // Setting tier 1 under PackEquipment.NetworkKey on the remote's ZDO is enough to give
            // the remote a rig.
            remote.m_nview.GetZDO().Set(PackEquipment.NetworkKey, 1);
            Host.Step(2);
            Assert.NotNull(BackpackPlugin.GetPackRoot(remote));

            // Turning OtherPlayers off removes only the remote rig; the local pack stays.
            Host.Plugin.OtherPlayers.Value = false;
            Host.Step(2);
            Assert.Null(BackpackPlugin.GetPackRoot(remote));
            Assert.Null(remote.GetComponent<BackpackRig>());
            Assert.NotNull(BackpackPlugin.GetPackRoot(local));
            Host.Plugin.OtherPlayers.Value = true;
            Host.Step(2);
            Assert.NotNull(BackpackPlugin.GetPackRoot(remote));
        }

        [Fact]
        public void ToggleKeyReleasesEveryRigAndPutsTheStowedGearBackOnTheGamesMounts()
        {
            Player player = Worn();
            Player remote = GameWorld.SpawnPlayer("R", false);
            remote.m_nview.GetZDO().Set(PackEquipment.NetworkKey, 1);
            Host.Stow(player, "SwordIron", "ShieldWood");
            VisEquipment vis = player.m_visEquipment;
            Transform sword = vis.m_rightBackItemInstance.transform, shield = vis.m_leftBackItemInstance.transform;
            Transform root = BackpackPlugin.GetPackRoot(player);
            Assert.True(sword.IsChildOf(root) && shield.IsChildOf(root));

            Host.Press(KeyCode.Tab);
            Assert.True(InventoryGui.IsVisible());
            // Backslash pressed while the inventory is open changes nothing: Enabled stays true.
            Host.Press(KeyCode.Backslash);
            Assert.True(Host.Plugin.Enabled.Value);
            Host.Press(KeyCode.Tab);

            // Backslash outside menus disables the backpack and writes Enabled = false into
            // [General]. It removes every rig and puts the sword and shield back on the game's own
            // back mounts at zero offset.
            Host.Press(KeyCode.Backslash);
            Assert.False(Host.Plugin.Enabled.Value);
            Assert.Contains("Enabled = false", Section("General"));
            Assert.Contains("Backpack disabled; vanilla stowed equipment restored", Host.Log);
            Assert.Empty(Object.FindObjectsByType<BackpackRig>(FindObjectsSortMode.None));
            Assert.Null(BackpackPlugin.GetPackRoot(player));
            Assert.Null(BackpackPlugin.GetPackRoot(remote));
            Assert.True(root == null);
            Assert.Same(vis.m_backMelee, sword.parent);
            Assert.Same(vis.m_backShield, shield.parent);
            Assert.Equal(Vector3.zero, sword.localPosition);

            // A second press re-enables the backpack and moves the same sword and shield instances
            // back under the new root.
            Host.Press(KeyCode.Backslash);
            Assert.True(Host.Plugin.Enabled.Value);
            Assert.Contains("Enabled = true", Section("General"));
            Assert.NotNull(BackpackPlugin.GetPackRoot(remote));
            Assert.True(sword.IsChildOf(BackpackPlugin.GetPackRoot(player)));
            Assert.True(shield.IsChildOf(BackpackPlugin.GetPackRoot(player)));
        }

        [Fact]
        public void StowedWeaponAndShieldsMoveOntoThePackAtTheirPlacementAndSway()
        {
            // The config adds ShieldBanded to the buckler list, so it gets buckler placement just
            // like the built-in buckler below.
            Player player = Worn("[Placement]\nExtraBucklerPrefabs = ShieldBanded\n");
            Host.Stow(player, "SwordIron", "ShieldWood");
            VisEquipment vis = player.m_visEquipment;
            Transform root = BackpackPlugin.GetPackRoot(player);
            Transform sword = vis.m_rightBackItemInstance.transform, shield = vis.m_leftBackItemInstance.transform;
            Assert.Equal("OctoPack_Weapon_Sway", sword.parent.name);
            Assert.Equal("OctoPack_Shield_Sway", shield.parent.name);
            Assert.True(sword.IsChildOf(root) && shield.IsChildOf(root));
            // The sign of x in pack space tells the side; positive x is the pack's right.
            Assert.True(Center(sword, root).x > 0f, "sword on the pack's right side");

            // Group and item offsets add, in pack metres, on the item's pivot.
            Transform pivot = sword.parent;
            Vector3 before = pivot.localPosition;
            // Binding an existing section and key returns the live entry, so += changes it in
            // place. Group (0,0.1,0) plus item (0,0,-0.05) must move the pivot by (0,0.1,-0.05),
            // within 1e-4.
            Host.Plugin.Config.Bind("GearGroup.Swords", "Offset", Vector3.zero).Value += new Vector3(0f, 0.1f, 0f);
            Host.Plugin.Config.Bind("GearItem.SwordIron", "Offset", Vector3.zero).Value += new Vector3(0f, 0f, -0.05f);
            Host.Step();
            Assert.True((pivot.localPosition - before - new Vector3(0f, 0.1f, -0.05f)).magnitude < 1e-4f, (pivot.localPosition - before).ToString());

            Quaternion rest = pivot.localRotation;
            float sway = 0f;
            player.SetMoveDir(Vector3.forward);
            for (int i = 0; i < 60; i++) { Host.Step(); sway = Mathf.Max(sway, Quaternion.Angle(rest, pivot.localRotation)); }
            // Walking must turn the pivot more than 1 degree away from its rest rotation.
            Assert.True(sway > 1f, "sword sway " + sway);

            Host.Press(KeyCode.R);
            Host.Stow(player, "ShieldBronzeBuckler");
            // ShieldBronzeBuckler goes on the buckler pivot, on the pack's left side (negative x).
            Assert.Equal("OctoPack_Buckler_Sway", vis.m_leftBackItemInstance.transform.parent.name);
            Assert.True(Center(vis.m_leftBackItemInstance.transform, root).x < 0f, "buckler on the pack's left side");
            Host.Press(KeyCode.R);
            Host.Stow(player, "ShieldBanded");
            Assert.Equal("OctoPack_Buckler_Sway", vis.m_leftBackItemInstance.transform.parent.name);
        }

        [Fact]
        public void PackClippingCorrectionKeepsASwayingShieldOutOfThePack()
        {
            // Shield sway is set to 8 degrees, so running swings the shield far enough to reach
            // the pack.
            Player player = Worn("[GearGroup.Shields]\nSwayDegrees = 8\n");
            Host.Stow(player, "ShieldWood");
            Transform root = BackpackPlugin.GetPackRoot(player);
            Transform shield = player.m_visEquipment.m_leftBackItemInstance.transform;
            // Returns the largest contact-envelope depth of any shield vertex in pack space; 0
            // means no vertex lies inside the pack.
            float Deepest()
            {
                float deepest = 0f;
                foreach (MeshFilter filter in shield.GetComponentsInChildren<MeshFilter>())
                    foreach (Vector3 vertex in filter.sharedMesh.vertices)
                    {
                        Vector3 p = root.InverseTransformPoint(filter.transform.TransformPoint(vertex));
                        deepest = Mathf.Max(deepest, Host.Plugin.Asset.ContactEnvelope.Depth(p.x, p.y, p.z));
                    }
                return deepest;
            }
            // At rest the shield does not sink into the pack.
            Assert.Equal(0f, Deepest());
            float Run()
            {
                float deepest = 0f;
                player.SetMoveDir(Vector3.forward);
                player.SetRun(true);
                for (int i = 0; i < 200; i++) { Host.Step(); deepest = Mathf.Max(deepest, Deepest()); }
                return deepest;
            }
            // The same 200-step run is measured with correction off and then on. Off must exceed
            // 0.004, and on must stay below 0.0025.
            Host.Plugin.PreventPackClipping.Value = false;
            float off = Run();
            Host.Plugin.PreventPackClipping.Value = true;
            float on = Run();
            Assert.True(off > 0.004f, "without correction " + off);
            Assert.True(on < 0.0025f, "with correction " + on);
        }

        [Fact]
        public void PairedWeaponsMountAsTwoHalves()
        {
            Player player = Worn();
            // Each of these paired weapons must yield two mounts, one per side, each carrying one
            // of the source's pieces named left and right.
            foreach (string prefab in new[] { "AxeBerzerkr", "KnifeSkollAndHati" })
            {
                Host.Stow(player, prefab);
                Transform source = player.m_visEquipment.m_rightBackItemInstance.transform;
                Transform root = BackpackPlugin.GetPackRoot(player);
                var mounts = BackpackRig.EditableMounts(player);
                Assert.Equal(2, mounts.Count);
                Assert.Equal(new[] { "Left", "Right" }, mounts.Select(m => m.EditorBinding.Side).OrderBy(x => x));
                // One half carries the source's right piece and the other its left piece.
                Assert.Equal(new[] { "left", "right" }, mounts.Select(m => m.Item.GetComponentsInChildren<MeshRenderer>().Single().name).OrderBy(x => x));
                foreach (GearMount mount in mounts)
                {
                    // Each half is a separate object under the root, and the source instance keeps
                    // no visible renderer.
                    Assert.NotSame(source, mount.Item);
                    Assert.True(mount.Item.IsChildOf(root));
                }
                Assert.DoesNotContain(source.GetComponentsInChildren<Renderer>(), r => r.enabled && r.gameObject.activeInHierarchy);
                // After putting the weapon away and unequipping everything, no editable mounts
                // remain before the next weapon.
                Host.Press(KeyCode.R);
                player.UnequipAllItems();
                Host.Step(2);
                Assert.Empty(BackpackRig.EditableMounts(player));
            }
        }

        [Fact]
        public void DiscoverWritesGearItemSectionsForMountableItemsOnly()
        {
            // The starting config has a [GearItem.DeerHide] section, but the rewritten file has
            // none. Sections for items that cannot be mounted are therefore not kept.
            Host.Start(config: "[GearItem.DeerHide]\nOffset = {\"x\":0.0,\"y\":0.5,\"z\":0.0}\n");
            Host.Step(2);
            string cfg = File.ReadAllText(Host.ConfigFile);
            // AxeBerzerkr gets its own section plus .Left and .Right ones, while the one-piece
            // SwordIron gets no .Left section.
            foreach (string section in new[] { "SwordIron", "ShieldWood", "ShieldBronzeBuckler", "Bow", "Hammer", "AtgeirIron",
                "AxeBerzerkr", "AxeBerzerkr.Left", "AxeBerzerkr.Right", "KnifeSkollAndHati.Left", "KnifeSkollAndHati.Right" })
                Assert.Contains("[GearItem." + section + "]", cfg);
            Assert.DoesNotContain("[GearItem.SwordIron.Left]", cfg);
            foreach (string other in new[] { "DeerHide", "BeltStrength", "CapeDeerHide", "TrophyEikthyr", "Torch" })
                Assert.DoesNotContain("[GearItem." + other, cfg);
        }

        [Fact]
        public void ReloadKeyAppliesAnEditedGearItemOffsetToTheMountedItemLive()
        {
            // Reload starts off, so the first F6 press must neither log a reload nor move the
            // pivot.
            Player player = Worn("[General]\nEnableConfigReload = false\n");
            Host.Stow(player, "SwordIron");
            GearMount mount = BackpackRig.EditableMounts(player).Single();
            Transform pivot = mount.Item.parent;
            Vector3 before = pivot.localPosition;
            Vector3 offset = new Vector3(0.02f, 0.05f, -0.03f);
            // Replaces only the Offset line inside [GearItem.SwordIron] with the JSON of offset,
            // leaving the rest of the file as it is.
            void Edit()
            {
                string section = Section("GearItem.SwordIron");
                File.WriteAllText(Host.ConfigFile, File.ReadAllText(Host.ConfigFile).Replace(section,
                    Regex.Replace(section, @"^Offset = .*$", "Offset = " + Json(offset), RegexOptions.Multiline)));
            }
            Edit();
            Host.Press(KeyCode.F6);
            Assert.DoesNotContain("Backpack configuration reloaded.", Host.Log);
            Assert.Equal(before, pivot.localPosition);

            // With reload on, F6 reloads the config, and the pivot moves by exactly offset, within
            // 1e-4. The same mount and pivot objects are kept rather than rebuilt.
            Host.Plugin.EnableConfigReload.Value = true;
            Edit();
            Host.Press(KeyCode.F6);
            Assert.Contains("Backpack configuration reloaded.", Host.Log);
            Assert.True((pivot.localPosition - before - offset).magnitude < 1e-4f, (pivot.localPosition - before).ToString());
            Assert.Same(mount, BackpackRig.EditableMounts(player).Single());
            Assert.Same(pivot, mount.Item.parent);
        }
    }
}
