// Jobs 9, 10 and 18: pack crafting and upgrades, the boss keepsakes, surface detail; with the plug-in's own
// BossProgress, BonemassLiquid and CapeContact that these jobs run through.
using System.Collections;
using System.Linq;
using HarmonyLib;
using UnityEngine;
using Xunit;

namespace OctoPack.Tests
{
    /// <summary>
    /// Drives crafting through the workbench GUI and checks the keepsakes, their materials and
    /// their motion. The cloth-cape check runs in a child process through ChildProcess.Run.
    /// </summary>
    public class PackCraftingTests
    {
        /// <summary>
        /// Selects the recipe by its index in the offered list and clicks the craft button, going
        /// through the same path a player's click takes; the test fails if the recipe is not
        /// offered.
        /// </summary>
        static void Craft(InventoryGui gui, string recipe)
        {
            int index = gui.m_availableRecipes.FindIndex(r => r.name == recipe);
            Assert.True(index >= 0, recipe + " is not offered");
            gui.SetRecipe(index);
            gui.m_craftButton.onClick.Invoke();
        }

        /// <summary>
        /// Adds the stack to the first free cell, with quality 1 and variant 0.
        /// </summary>
        static void Give(Player player, string item, int amount) => player.GetInventory().AddItem(item, amount, 1, 0, 0L, "");

        // A worn pack of the given tier on a character who has defeated the given bosses.
        static Player Wearing(int tier, params int[] defeated)
        {
            Player player = Host.Start();
            // The defeat keys are added right after Start, and a few steps pass before the pack is
            // put on.
            foreach (int boss in defeated) player.AddUniqueKey(BossProgress.DefeatKeys[boss]);
            Host.Step(3);
            Host.EquipPack(player, tier);
            Host.Step(40);
            return player;
        }

        /// <summary>
        /// Builds a bitmask in which bit i is set when boss i's keepsake is active on the pack. For
        /// example, bosses 0 and 2 shown give 0b101 = 5.
        /// </summary>
        static int Shown(Player player) => Enumerable.Range(0, 7).Sum(i => Host.Find(BackpackPlugin.GetPackRoot(player), "OctoPack_" + BossProgress.Prefabs[i] + "_Keepsake").gameObject.activeSelf ? 1 << i : 0);

        [Fact]
        public void EightPackRecipesStandAtTheWorkbench()
        {
            Host.Start();
            Host.Step(130);
            Recipe[] recipes = ObjectDB.instance.m_recipes.Where(r => r.name.StartsWith("Recipe_OctoPack_")).ToArray();
            // The recipes must come in the order of PackItems.Names, so recipes[tier] below is the
            // recipe for that tier.
            Assert.Equal(PackItems.Names.Select(n => "Recipe_OctoPack_" + n), recipes.Select(r => r.name));
            Assert.All(recipes, r => Assert.Equal("$piece_workbench", r.m_craftingStation.m_name));
            string Cost(Recipe r) => string.Join(",", r.m_resources.Select(q => q.m_resItem.name + "x" + q.m_amount));
            Assert.Equal("DeerHidex10,LeatherScrapsx10,BoneFragmentsx4,Resinx2", Cost(recipes[0]));
            string[] drops = { "HardAntler", "CryptKey", "Wishbone", "DragonTear", "YagluthDrop", "QueenDrop", "FaderDrop" };
            // Each upgrade costs one pack of the previous tier (its first resource, checked to be
            // tier - 1) and one boss drop: recipes[1] takes HardAntler, and recipes[7] takes
            // FaderDrop.
            for (int tier = 1; tier < 8; tier++)
            {
                Assert.Equal("BeltStrengthx1," + drops[tier - 1] + "x1", Cost(recipes[tier]));
                Assert.Equal(tier - 1, PackItems.Tier(recipes[tier].m_resources[0].m_resItem.m_itemData));
            }
        }

        [Fact]
        public void CraftingTierZeroMakesATravellerPack()
        {
            Player player = Host.Start();
            Give(player, "DeerHide", 10); Give(player, "LeatherScraps", 10); Give(player, "BoneFragments", 4); Give(player, "Resin", 2);
            // 130 steps pass before the workbench is opened, as in the recipe test above.
            Host.Step(130);
            Craft(Host.OpenWorkbench(player), "Recipe_OctoPack_Traveller");
            // All four materials were used up, so the crafted pack is the only item left.
            ItemDrop.ItemData pack = Assert.Single(player.GetInventory().GetAllItems());
            Assert.Equal(0, PackItems.Tier(pack));
            Assert.False(pack.m_customData.ContainsKey("OctoPack.Template"));
            Assert.Equal("OctoPack — Traveller", pack.m_shared.m_name);
            Assert.Contains("4 backpack slots; +100 carrying capacity.", pack.m_shared.m_description);
            Assert.Equal("OctoPack_ItemIcon", pack.GetIcon().texture.name);
            Assert.Contains("OctoPack crafted — equip it in the backpack tab.", Host.Messages);
        }

        [Fact]
        public void AnUpgradeNeedsTheBossDefeatAndThePreviousPackAndChangesTheWornPackInPlace()
        {
            Player player = Host.Start();
            Host.Step(3);
            ItemDrop.ItemData pack = Host.EquipPack(player, 0);
            Give(player, "HardAntler", 2); Give(player, "DeerHide", 3);
            Host.Step(130);
            InventoryGui gui = Host.OpenWorkbench(player);
            // The upgrade is not offered before the recipe is known.
            Assert.DoesNotContain("Recipe_OctoPack_Eikthyr", gui.m_availableRecipes.Select(r => r.name));
            // A character who knows the recipe still needs the defeat of its boss.
            player.m_knownRecipes.Add("OctoPack — Eikthyr");
            gui.UpdateCraftingPanel();
            Craft(gui, "Recipe_OctoPack_Eikthyr");
            Assert.Contains("Your character must personally defeat Eikthyr before this upgrade.", Host.Messages);
            // The refused craft leaves the tier unchanged.
            Assert.Equal(0, PackItems.Tier(pack));

            player.AddUniqueKey(BossProgress.DefeatKeys[0]);
            Craft(gui, "Recipe_OctoPack_Eikthyr");
            // The upgrade changes the worn item object itself rather than handing out a new one.
            Assert.Same(pack, BackpackPlugin.GetEquippedPack(player));
            Assert.Equal(1, PackItems.Tier(pack));
            Assert.Equal("OctoPack — Eikthyr", pack.m_shared.m_name);
            Assert.Contains("OctoPack upgraded: Eikthyr", Host.Messages);
            // One of the two HardAntler was spent; the DeerHide is not part of this recipe, so all
            // 3 remain.
            Assert.Equal(1, player.GetInventory().CountItems("$item_hardantler"));
            Assert.Equal(3, player.GetInventory().CountItems("$item_deerhide"));
            Assert.DoesNotContain(player.GetInventory().GetAllItems(), PackItems.Is);

            // The Traveller pack is gone now: the same upgrade again asks for it and uses nothing.
            Craft(gui, "Recipe_OctoPack_Eikthyr");
            Assert.Contains("This upgrade requires your Traveller pack, equipped or in inventory.", Host.Messages);
            Assert.Equal(1, PackItems.Tier(pack));
            // The refused upgrade used nothing, so one HardAntler is still there.
            Assert.Equal(1, player.GetInventory().CountItems("$item_hardantler"));
        }

        [Fact]
        public void AWornPackShowsTheKeepsakesOfItsTierThatItsWearerDefeated()
        {
            Player player = Wearing(7, 0, 1, 2);
            // Tier 7 with bosses 0, 1 and 2 defeated shows 0b111, and the same mask is published
            // in the player's ZDO.
            Assert.Equal(0b111, Shown(player));
            Assert.Equal(0b111, player.m_nview.GetZDO().GetInt(BossProgress.NetworkKey));

            // Another player: the tier and the defeats that player's client published.
            Player remote = GameWorld.SpawnPlayer("R", false);
            remote.m_nview.GetZDO().Set(PackEquipment.NetworkKey, 3);
            remote.m_nview.GetZDO().Set(BossProgress.NetworkKey, 0b1110);
            Host.Step(40);
            // Of the remote player's published defeats (bosses 1, 2 and 3), only boss 1's keepsake
            // shows on its tier 3 pack.
            Assert.Equal(0b10, Shown(remote));

            Host.Plugin.ShowKeepsake[1].Value = false;
            Host.Step(40);
            // Hiding keepsake 1 clears bit 1: 0b111 becomes 0b101.
            Assert.Equal(0b101, Shown(player));
            Host.Plugin.BossKeepsakes.Value = false;
            Host.Step(40);
            // The master switch hides every keepsake, on the local pack and the remote one alike.
            Assert.Equal(0, Shown(player));
            Assert.Equal(0, Shown(remote));

            BepInEx.Bootstrap.Chainloader.Unload();
            // Unloading the plug-in sets the published mask back to 0.
            Assert.Equal(0, player.m_nview.GetZDO().GetInt(BossProgress.NetworkKey));
        }

        [Fact]
        public void TheEggShellAndCageTakeWholeTrianglesWhenACornerLiesOnATileEdge()
        {
            Host.Start();
            // The first triangle lies in shell tile 13 with one corner on the edge of tile 21; the
            // second lies in cage tile 0.
            Mesh source = new Mesh();
            source.vertices = new[] { Vector3.zero, Vector3.right, Vector3.up, Vector3.zero, Vector3.right, Vector3.up };
            source.normals = Enumerable.Repeat(Vector3.back, 6).ToArray();
            source.uv = new[] { new Vector2(.65f, .15f), new Vector2(.7f, .2f), new Vector2(.7f, .25f), new Vector2(.1f, .1f), new Vector2(.2f, .1f), new Vector2(.1f, .2f) };
            source.triangles = new[] { 0, 1, 2, 3, 4, 5 };
            EggKeepsake egg = new EggKeepsake(source, GameWorld.ItemMaterial);
            Assert.Equal(new[] { 0, 1, 2 }, egg.Shell.triangles);
            // Each output mesh numbers its vertices from 0, so the cage's triangle, made from
            // source vertices 3 to 5, also reads 0, 1, 2.
            Assert.Equal(new[] { 0, 1, 2 }, egg.Frame.triangles);
        }

        [Fact]
        public void TheBottleSwingsAndItsLiquidTiltsWhileThePackMovesThenBothSettle()
        {
            Player player = Wearing(3, 0, 1, 2);
            Transform root = BackpackPlugin.GetPackRoot(player);
            Transform bottle = Host.Find(root, "OctoPack_Bonemass_Keepsake");
            Mesh liquid = Host.Find(root, "OctoPack_BonemassLiquid").GetComponent<MeshFilter>().sharedMesh;
            // The diagonal of the liquid's bounds scales the tilt, so its thresholds are relative
            // to the mesh size.
            float size = liquid.bounds.size.magnitude;
            Vector3[] flat = liquid.vertices;
            // The angle in degrees between the bottle's down axis and world down; rest is its
            // value before any movement.
            float Hang() => Vector3.Angle(bottle.rotation * Vector3.down, Vector3.down);
            // The largest distance any liquid vertex has moved from the flat snapshot, divided by
            // the mesh size.
            float Tilt() => liquid.vertices.Zip(flat, (a, b) => (a - b).magnitude).Max() / size;
            float rest = Hang();

            player.SetMoveDir(Vector3.forward);
            float swing = 0f, tilt = 0f;
            for (int i = 0; i < 30; i++)
            {
                Host.Step();
                swing = Mathf.Max(swing, Mathf.Abs(Hang() - rest));
                tilt = Mathf.Max(tilt, Tilt());
            }
            Assert.True(swing > 5f, "swing " + swing);
            // While moving, the bottle has to swing by more than 5 degrees and the liquid has to
            // tilt by more than 2% of its size.
            Assert.True(tilt > .02f, "tilt " + tilt);

            player.SetMoveDir(Vector3.zero);
            Host.Step(600);
            // After 600 still steps, the bottle must be back within half a degree of rest and the
            // tilt below 0.2%.
            Assert.True(Mathf.Abs(Hang() - rest) < .5f, "hangs at " + Hang() + " from " + rest);
            Assert.True(Tilt() < .002f, "tilt after " + Tilt());
        }

        [Fact]
        public void ADroppedPackShowsTheKeepsakesStoredWithIt()
        {
            Player player = Wearing(7, 0, 2);
            Host.Press(KeyCode.R, KeyCode.LeftShift);
            Host.Step(40);
            ItemDrop drop = Host.DroppedPacks().Single();
            Transform root = BackpackPlugin.GetWorldPackRoot(drop);
            Assert.NotNull(root);
            int shown = Enumerable.Range(0, 7).Sum(i => Host.Find(root, "OctoPack_WorldKeepsake_" + i).gameObject.activeSelf ? 1 << i : 0);
            // Bosses 0 and 2 were defeated, so the dropped pack's keepsakes 0 and 2 show: 0b101.
            Assert.Equal(0b101, shown);
        }

        [Fact]
        public void PackBedrollAndKeepsakeMaterialsGetTheGeneratedNormalMaps()
        {
            Player player = Host.Start();
            // The game's dragon egg material has its own normal map, tiled twice.
            Material eggSkin = new Material(GameWorld.ItemMaterial) { name = "dragon_egg" };
            Texture2D eggMap = new Texture2D(1, 1);
            eggSkin.SetTexture("_BumpMap", eggMap);
            eggSkin.SetTextureScale("_BumpMap", new Vector2(2f, 2f));
            // The DragonEgg prefab gets this material before the pack is equipped, so the egg
            // keepsake picks up its own map and its 2x tiling.
            ObjectDB.instance.GetItemPrefab("DragonEgg").GetComponentInChildren<MeshRenderer>(true).sharedMaterial = eggSkin;
            Host.EquipPack(player, 1);
            Host.Step(40);
            BackpackPlugin plugin = Host.Plugin;
            // The materials list runs parallel to the meshes list, so a part's material sits at
            // its mesh's index.
            Material Part(string name) => plugin.Asset.Materials[plugin.Asset.Meshes.FindIndex(m => m.name == "OctoPack_" + name)];
            void Check(Material m, string map, float strength)
            {
                Assert.Equal(map, m.GetTexture("_BumpMap")?.name);
                Assert.Equal(strength, m.GetFloat("_BumpScale"));
                // Without this shader keyword the material would ignore the assigned normal map.
                Assert.Contains("_NORMALMAP", m.shaderKeywords);
            }
            Check(Part("Leather"), "OctoPack_Normal_Leather", SurfaceDetail.PackStrength.Value);
            Check(Part("Iron"), "OctoPack_Normal_Metal", SurfaceDetail.PackStrength.Value);
            Check(Part("Bedroll"), "OctoPack_Normal_Cloth", SurfaceDetail.RollStrength.Value);
            // The keepsakes' baked strength is 0, which leaves them without a generated map until it
            // is raised, and the egg with its own map.
            Assert.Null(plugin.Keepsakes.Material.GetTexture("_BumpMap"));
            Assert.Same(eggMap, plugin.Egg.Material.GetTexture("_BumpMap"));
            Assert.Equal(new Vector2(2f, 2f), plugin.Egg.Material.GetTextureScale("_BumpMap"));
            SurfaceDetail.KeepsakeStrength.Value = .5f;
            SurfaceDetail.Pack.Value = false;
            // Sixteen steps pass before the changed settings are checked.
            Host.Step(16);
            Check(plugin.Keepsakes.Material, "OctoPack_Normal_Metal", .5f);
            // Turning the pack switch off removes the leather's map and keyword, while the bedroll
            // follows its own strength and keeps its map.
            Assert.Null(Part("Leather").GetTexture("_BumpMap"));
            Assert.DoesNotContain("_NORMALMAP", Part("Leather").shaderKeywords);
            Check(Part("Bedroll"), "OctoPack_Normal_Cloth", SurfaceDetail.RollStrength.Value);
        }

        /// <summary>
        /// Reads a private field chain through Harmony's Traverse, because the cloth type exists
        /// only in an assembly loaded at run time.
        /// </summary>
        static IList Colliders(Component cloth) => Traverse.Create(cloth).Field("serializeData").Field("colliderCollisionConstraint").Field("colliderList").GetValue<IList>();

        // The cloth system is another plug-in's assembly, so this runs in a child process (see ChildProcess).
        [Fact]
        public void AClothCapeGetsTheCollisionEnvelopeAndAnotherCapeIsLeftAloneWithOneWarning() => ChildProcess.Run(typeof(PackCraftingTests), nameof(ClothCape));

        static void ClothCape()
        {
            // Passing true makes a missing MagicaCloth2 type throw at once instead of yielding
            // null.
            System.Type clothType = System.Reflection.Assembly.Load("MagicaCloth2").GetType("MagicaCloth2.MagicaCloth", true);
            Player player = Wearing(0);
            ItemDrop.ItemData cape = player.GetInventory().AddItem("CapeDeerHide", 1, 1, 0, 0L, "");
            player.UseItem(player.GetInventory(), cape, true);
            Host.Step(40);
            GameObject worn = player.m_visEquipment.m_shoulderItemInstances.Single();
            string warning = "Cape collisions: the equipped cape does not use Magica Cloth 2, so it is left unchanged.";
            // A cape without Magica Cloth is logged once and given no cloth components.
            Assert.Single(BepInEx.Logging.Logger.Lines, l => l.Contains(warning));
            Assert.DoesNotContain(worn.GetComponentsInChildren<Component>(true), c => c.GetType().Namespace == "MagicaCloth2");

            // A cloth cape has the cloth on its prefab: the worn copy gets its own collider list.
            Component prefabCloth = ObjectDB.instance.GetItemPrefab("CapeDeerHide").transform.Find("attach/model").gameObject.AddComponent(clothType);
            // Unequipping and equipping again builds a fresh worn copy from the changed prefab.
            player.UnequipItem(cape);
            Host.Step();
            player.UseItem(player.GetInventory(), cape, true);
            Host.Step(40);
            Component cloth = player.m_visEquipment.m_shoulderItemInstances.Single().transform.Find("model").GetComponent(clothType);
            Assert.Contains("Magica cape collision shapes attached to pack, animated bedroll and stowed gear.", Host.Log);
            // The prefab's own list stays empty; the capsules go only into the worn copy's list.
            Assert.Empty(Colliders(prefabCloth));
            Component[] capsules = Colliders(cloth).Cast<Component>().ToArray();
            Assert.Contains(capsules, c => c.name.StartsWith("OctoPack_CapeContact_Pack_"));
            Assert.Contains(capsules, c => c.name.StartsWith("OctoPack_CapeContact_Bedroll_"));
            // Every capsule is parented under the pack root, so it moves with the pack.
            Assert.All(capsules, c => Assert.True(c.transform.IsChildOf(BackpackPlugin.GetPackRoot(player))));

            Host.Plugin.CapeCollisions.Value = false;
            Host.Step(2);
            Assert.Empty(Colliders(cloth));
            // Turning collisions off empties the list and destroys the capsules, which Unity's
            // equality then reports as null.
            Assert.All(capsules, c => Assert.True(c == null));
            // The warning from the plain cape still appears only once after the later re-equip and
            // setting change.
            Assert.Single(BepInEx.Logging.Logger.Lines, l => l.Contains(warning));
        }
    }
}
