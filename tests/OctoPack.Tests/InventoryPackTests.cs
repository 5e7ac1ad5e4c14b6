// Jobs 6, 7 and 8: the pack's inventory benefits, the backpack panel and the pack slot.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace OctoPack.Tests
{
    /// <summary>
    /// Each test builds a fresh world and plug-in through Host.Start and runs alone, since the
    /// assembly turns off test parallelization; Host.Step advances the frames the plug-in needs to
    /// react to equips, config changes and loads.
    /// </summary>
    public class InventoryPackTests
    {
        /// <summary>A pack of the given tier marker put into a base cell.</summary>
        static ItemDrop.ItemData Pack(Player player, string tier, int x = 7, int y = 0)
        {
            // Writes the marker string directly, without PackItems.Mark, so a test can give any
            // marker, such as "9" past the last tier.
            ItemDrop.ItemData pack = ObjectDB.instance.GetItemPrefab("BeltStrength").GetComponent<ItemDrop>().m_itemData.Clone();
            pack.m_customData[PackItems.Marker] = tier;
            Assert.True(player.GetInventory().AddItem(pack, 1, x, y));
            // Returns the item the inventory holds at that cell, which is the one the tests then
            // equip.
            return player.GetInventory().GetItemAt(x, y);
        }

        /// <summary>
        /// Adds one SwordIron at a time to a free cell until AddItem returns null and counts them;
        /// locked pack cells refuse, so the count matches the free unlocked cells (33 in the tier
        /// test).
        /// </summary>
        static int Fill(Inventory inv)
        {
            int added = 0;
            while (inv.AddItem("SwordIron", 1, 1, 0, 0L, "") != null) added++;
            return added;
        }

        static ZDO Zdo(Player player) => player.GetComponent<ZNetView>().GetZDO();

        static (Vector3 low, Vector3 high) World(Component t)
        {
            Vector3[] c = new Vector3[4];
            ((RectTransform)t.transform).GetWorldCorners(c);
            // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corners 0
            // and 2 are the rect's lowest and highest world points.
            return (c[0], c[2]);
        }

        /// <summary>
        /// Throws unless exactly one handle has the name; sends pointer down, begin, drag and end
        /// with Left Alt held, ending at start + by, then steps a frame so the plug-in's update
        /// sees the result.
        /// </summary>
        static void AltDrag(string handle, Vector2 by)
        {
            BackpackDragHandle drag = Object.FindObjectsByType<BackpackDragHandle>(FindObjectsSortMode.None).Single(h => h.name == handle);
            Vector2 start = drag.transform.position;
            Input.SetKey(KeyCode.LeftAlt, true);
            drag.OnPointerDown(new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, position = start });
            drag.OnBeginDrag(new PointerEventData(EventSystem.current) { position = start });
            drag.OnDrag(new PointerEventData(EventSystem.current) { position = start + by });
            drag.OnEndDrag(new PointerEventData(EventSystem.current) { position = start + by });
            Input.SetKey(KeyCode.LeftAlt, false);
            Host.Step();
        }

        [Fact]
        public void PackTierAddsUnlockedCellsAndCarryAndLockedCellsRefuseItems()
        {
            Player player = Host.Start();
            Host.Step(3);
            Inventory inv = player.GetInventory();
            // 300 is the carry limit with no pack; each later carry check is this plus the worn
            // tier's bonus.
            Assert.Equal(300f, player.GetMaxCarryWeight());
            Host.EquipPack(player, 1);
            ItemDrop.ItemData sword = inv.AddItem("SwordIron", 1, 1, 0, 0L, "");
            Assert.Equal(5, inv.GetHeight());
            // Tier 1 adds one row (height 4 to 5) and 142 carry.
            Assert.Equal(300f + 142f, player.GetMaxCarryWeight());
            Assert.True(inv.AddItem(sword, 1, 5, 4));
            // Tier 1 opens six cells of row 4, x 0 to 5, so x 6 is locked.
            Assert.False(inv.AddItem(sword, 1, 6, 4));
            inv.RemoveItem(inv.GetItemAt(5, 4));
            // A marker past the last tier reads as the last: 24 cells (three rows of 8), +400.
            player.UseItem(inv, Pack(player, "9"), true);
            // Three pack rows give height 4 + 3 = 7 and carry 300 + 400 = 700; (7,6), the last
            // cell, takes an item.
            Assert.Equal(7, inv.GetHeight());
            Assert.Equal(700f, player.GetMaxCarryWeight());
            Assert.True(inv.AddItem(sword, 1, 7, 6));
            inv.RemoveItem(inv.GetItemAt(7, 6));

            // Tier 0 opens 4 cells in row 4 and adds 100 carry, so height 5 and carry 400.
            player.UseItem(inv, Pack(player, "0", 6), true);
            Assert.Equal(5, inv.GetHeight());
            Assert.Equal(400f, player.GetMaxCarryWeight());
            // The three items are the sword and the two packs not worn; the worn pack is not
            // counted, as the tab test shows NrOfItems 0 with only the pack worn.
            Assert.Equal(3, inv.NrOfItems());
            // 32 base cells plus 4 unlocked pack cells, less 3 items: 33.
            Assert.Equal(8 * 4 + 4 - 3, inv.GetEmptySlots());
            // (4,4) is past tier 0's four open cells.
            Assert.False(inv.AddItem(sword, 1, 4, 4));
            Assert.Equal(33, Fill(inv));
            // Fill takes the base cells first, so its last sword lands in the last open pack cell,
            // (3,4).
            Assert.Equal(new Vector2i(3, 4), inv.GetAllItems().Last().m_gridPos);
            // With every open cell full, no empty slot is found even though row 4 still has locked
            // cells.
            Assert.Equal(new Vector2i(-1, -1), inv.FindEmptySlot(true));
            Assert.Equal(0, inv.GetEmptySlots());
            Assert.False(inv.CanAddItem(sword, 1));

            // With benefits off and 20 frames run, carry falls back to 300, and a pack cell
            // emptied afterwards refuses items, so the row stays closed while its old item can
            // still be taken out.
            Host.Plugin.InventoryBenefits.Value = false;
            Host.Step(20);
            Assert.Equal(300f, player.GetMaxCarryWeight());
            inv.RemoveItem(inv.GetItemAt(3, 4));
            Assert.False(inv.AddItem(sword, 1, 3, 4));
            Assert.False(inv.CanAddItem(sword, 1));
        }

        [Fact]
        public void SaveAndLoadKeepTheBackpackCellsTheBaseHeightAndTheWornPack()
        {
            Player player = Host.Start();
            Host.Step(3);
            // Makes the base five rows; the tier-2 pack then adds two more, for a height of 7.
            player.SetInventorySize(5);
            Host.EquipPack(player, 2);
            Inventory inv = player.GetInventory();
            ItemDrop.ItemData sword = inv.AddItem("SwordIron", 1, 1, 0, 0L, "");
            Assert.Equal(7, inv.GetHeight());
            Assert.True(inv.AddItem(sword, 1, 0, 5));
            Assert.True(inv.AddItem(sword, 1, 0, 6));

            Player loaded = GameWorld.Respawn();
            Host.Step(5, 0.5f);
            inv = loaded.GetInventory();
            Assert.Equal("5", loaded.m_customData["OctoPack.BaseInventoryHeight"]);
            Assert.Equal(2, PackItems.Tier(PackEquipment.Item(loaded)));
            // The network key holds tier + 1, so tier 2 gives 3; the tab test shows 1 for tier 0
            // and 0 with no pack.
            Assert.Equal(3, Zdo(loaded).GetInt(PackEquipment.NetworkKey));
            Assert.Equal(7, inv.GetHeight());
            Assert.NotNull(inv.GetItemAt(0, 6));
            Assert.True(BackpackPlugin.IsBackpackSlot(loaded, inv.GetItemAt(0, 6)));
            // 40 base cells plus tier 2's 9 pack cells, less the sword and its two copies at (0,5)
            // and (0,6): 46.
            Assert.Equal(8 * 5 + 9 - 3, inv.GetEmptySlots());
        }

        [Fact]
        public void InventoryShowsTheBackpackPanelLaysOutTheChestAndAltDragMovesPanelAndSlot()
        {
            Player player = Host.Start();
            Host.Step(3);
            Host.EquipPack(player, 0);
            InventoryGui gui = InventoryGui.instance;
            // Taken before any chest opens, so the drag below can check that the chest returns to
            // this height.
            float chestTop = World(gui.m_container).high.y;
            Container chest = Object.Instantiate(ZNetScene.instance.GetPrefab("piece_chest_wood")).GetComponent<Container>();
            Assert.True(chest.Interact(player, false, false));
            Host.Step(2);

            Transform panel = gui.m_player.Find("OctoPackPanel");
            Assert.True(panel.gameObject.activeInHierarchy);
            Assert.Equal("BACKPACK", panel.Find("OctoPackLabel").GetComponent<TMPro.TMP_Text>().text);
            // Row 3, the last base row, sits wholly above the panel and row 4's bottom lies within
            // it, so the pack row is drawn on the panel.
            Assert.True(World(Host.Cell(player, 0, 3)).low.y > World(panel).high.y);
            Assert.InRange(World(Host.Cell(player, 7, 4)).low.y, World(panel).low.y, World(panel).high.y);
            // With the panel in its place the chest is pushed down to start roughly 12 units under
            // the panel.
            Assert.True(World(gui.m_container).high.y <= World(panel).low.y - 11.9f);
            Assert.StartsWith("Backpack slot", Host.Cell(player, 3, 4).m_tooltip.m_text);
            // Tier 0 opens cells 0 to 3 of row 4; cell 4 is locked, its tooltip says so and its
            // element is hidden.
            Assert.Equal("Locked backpack slot", Host.Cell(player, 4, 4).m_tooltip.m_text);
            Assert.False(Host.Cell(player, 4, 4).gameObject.activeSelf);

            Vector3 panelAt = panel.position, cellAt = Host.Cell(player, 0, 4).transform.position;
            AltDrag("OctoPackPanelAltDrag", new Vector2(100f, -50f));
            Host.Step(3);
            // Alt-dragging the panel moves it and the pack row cells by the same offset, and the
            // chest goes back to chestTop.
            Assert.Equal(panelAt + new Vector3(100f, -50f, 0f), panel.position);
            Assert.Equal(cellAt + new Vector3(100f, -50f, 0f), Host.Cell(player, 0, 4).transform.position);
            Assert.Equal(chestTop, World(gui.m_container).high.y);
            Transform tab = gui.m_player.Find("OctoPackEquipmentTab");
            Vector3 tabAt = tab.position;
            AltDrag("OctoPackEquipmentTabAltDrag", new Vector2(-40f, 30f));
            Assert.Equal(tabAt + new Vector3(-40f, 30f, 0f), tab.position);
            // The drag writes the config file and Reload reads it back, so the checks below see
            // saved values.
            Assert.Contains("BackpackPanelMoved = true", File.ReadAllText(Host.ConfigFile));
            Host.Plugin.Config.Reload();
            Assert.True(Host.Plugin.PackSlotMoved.Value);
            // Positions are saved as fractions of the screen size: a panel at x 960 on a 1920-wide
            // screen is stored as 0.5.
            Assert.Equal(new Vector2(panel.position.x / Screen.width, panel.position.y / Screen.height), Host.Plugin.BackpackPanelPosition.Value);
            Assert.Equal(new Vector2(tab.position.x / Screen.width, tab.position.y / Screen.height), Host.Plugin.PackSlotPosition.Value);
        }

        [Fact]
        public void PackTabAndUseItemEquipAndUnequipThePackAndPublishItsTier()
        {
            Player player = Host.Start();
            Host.Step(3);
            Inventory inv = player.GetInventory();
            ItemDrop.ItemData pack = Host.EquipPack(player, 0);
            Assert.True(player.IsItemEquiped(pack));
            Assert.Equal(2f, inv.GetTotalWeight());
            // Tier 0 is published as 1.
            Assert.Equal(1, Zdo(player).GetInt(PackEquipment.NetworkKey));
            Host.Press(KeyCode.Tab);
            Assert.True(InventoryGui.IsVisible());
            InventoryGui gui = InventoryGui.instance;
            Transform tab = gui.m_player.Find("OctoPackEquipmentTab");
            // The tab sits between the top of the weight panel and the bottom of the armor panel.
            Assert.InRange(tab.position.y, World(gui.m_weight.transform.parent).high.y, World(gui.m_armor.transform.parent).low.y);
            Assert.Contains("4 slots; +100 carry", tab.GetComponentInChildren<UITooltip>().m_text);
            Button click = tab.GetComponentInChildren<Button>();

            // Clicking the tab with nothing dragged takes the pack off: it lands at (0,0), the
            // grid drops back to four rows and the key goes to 0.
            click.onClick.Invoke();
            ItemDrop.ItemData off = inv.GetItemAt(0, 0);
            Assert.True(PackItems.Is(off));
            Assert.False(player.IsItemEquiped(off));
            Assert.Null(PackEquipment.Item(player));
            Assert.Equal(4, inv.GetHeight());
            Assert.Equal(0, Zdo(player).GetInt(PackEquipment.NetworkKey));
            // Clicking the cell picks the pack up as the dragged item; a tab click then wears the
            // dragged pack and clears the drag, leaving the grid empty.
            Host.Cell(player, 0, 0).m_button.onClick.Invoke();
            Assert.Same(off, gui.m_dragItem);
            click.onClick.Invoke();
            Assert.Null(gui.m_dragItem);
            Assert.True(player.IsItemEquiped(off));
            Assert.Equal(0, inv.NrOfItems());

            // UseItem on the worn pack takes it off, back into (0,0), and a second UseItem wears
            // it again.
            player.UseItem(inv, off, true);
            Assert.False(player.IsItemEquiped(off));
            off = inv.GetItemAt(0, 0);
            player.UseItem(inv, off, true);
            Assert.True(player.IsItemEquiped(off));
            Assert.Equal(5, inv.GetHeight());

            ItemDrop.ItemData sword = inv.AddItem("SwordIron", 1, 1, 0, 0L, "");
            // With the sword at (0,0) this fills all 32 base cells, while row 4's pack cells stay
            // empty.
            for (int i = 1; i < 32; i++) Assert.True(inv.AddItem(sword, 1, i % 8, i / 8));
            // With no free base cell for the pack, removal is refused with a message and the pack
            // stays worn.
            click.onClick.Invoke();
            Assert.Contains("Free a normal inventory slot before removing the pack.", Host.Messages);
            Assert.True(player.IsItemEquiped(off));

            // With an item in a pack cell, the same click takes the pack off anyway: that item
            // leaves the grid, the 32 base items stay, and one pack lies in the world with
            // PackCargo reporting it loaded.
            Assert.True(inv.AddItem(sword, 1, 0, 4));
            click.onClick.Invoke();
            Assert.Null(PackEquipment.Item(player));
            Assert.Null(inv.GetItemAt(0, 4));
            Assert.Equal(32, inv.NrOfItems());
            ItemDrop dropped = Host.DroppedPacks().Single();
            Assert.True(PackCargo.Loaded(dropped.m_itemData));
        }
    }
}
