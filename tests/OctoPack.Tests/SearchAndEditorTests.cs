/*
 * Tests the crafting recipe search box and the pack's weapon mount editor. Listed reads the recipe
 * names the inventory GUI currently shows, localized and sorted, so each filter check compares
 * whole lists. Bar finds the search bar by its object name. AtWorkbench starts a host with an
 * optional config text, adds Wood and opens a workbench. The editor test checks that edits apply
 * live to the mounted item but reach the config file only when saved, and that an undone edit
 * leaves the file as it was.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

namespace OctoPack.Tests
{
    public class SearchAndEditorTests
    {
        /// <summary>
        /// Sorting makes the comparison independent of the order in which the GUI lists recipes.
        /// </summary>
        static string[] Listed() => InventoryGui.instance.m_availableRecipes.Select(r => Localization.instance.Localize(r.m_item.m_itemData.m_shared.m_name)).OrderBy(n => n).ToArray();

        static Player AtWorkbench(string config = null)
        {
            Player player = Host.Start(config: config);
            player.GetInventory().AddItem("Wood", 10, 1, 0, 0L, "");
            Host.OpenWorkbench(player);
            Host.Step(2);
            return player;
        }

        /// <summary>
        /// Returns null when no object has the search bar's name, which the disabled-search test
        /// relies on.
        /// </summary>
        static GameObject Bar() => Object.FindObjectsByType<RectTransform>(FindObjectsSortMode.None).Select(r => r.gameObject).FirstOrDefault(g => g.name == "OctoPack_CraftingSearch");

        [Fact]
        public void SearchBoxFiltersRecipesBlocksGameKeysAndEscapeClears()
        {
            Player player = AtWorkbench();
            string[] all = { "AtgeirIron", "KnifeFlint", "MaceIron", "SwordIron" };
            Assert.Equal(all, Listed());
            GameObject bar = Bar();
            Assert.True(bar && bar.activeInHierarchy);
            RectTransform viewport = InventoryGui.instance.m_recipeListRoot.parent as RectTransform;
            // In world space, the bar must sit above the top edge of the recipe list's viewport.
            Assert.True(bar.transform.position.y > viewport.TransformPoint(new Vector3(0f, viewport.rect.yMax, 0f)).y);
            TMP_InputField field = bar.GetComponentInChildren<TMP_InputField>();
            Assert.Equal("Search recipes...", (field.placeholder as TMP_Text).text);

            field.ActivateInputField();
            field.text = "iron sword";
            // One step after typing, the list is still unfiltered; the filter shows only after ten
            // more steps.
            Host.Step();
            Assert.Equal(all, Listed());
            Host.Step(10);
            // "iron sword" keeps only SwordIron, so each word of the query is matched, whatever
            // the word order.
            Assert.Equal(new[] { "SwordIron" }, Listed());
            field.text = "   ";
            // Text made only of spaces counts as no filter.
            Host.Step(10);
            Assert.Equal(all, Listed());
            field.text = "IRON";
            Host.Step(10);
            // Matching ignores case: "IRON" keeps all three iron recipes.
            Assert.Equal(new[] { "AtgeirIron", "MaceIron", "SwordIron" }, Listed());

            // Typing a game key does not reach the game: Tab would close the inventory.
            Input.SetKey(KeyCode.Tab, true);
            Input.SetKey(KeyCode.W, true);
            Host.Step();
            Assert.False(ZInput.GetButtonDown("Inventory"));
            Assert.False(ZInput.GetButton("Forward"));
            // While the field has focus, both Player.TakeInput and the controller's TakeInput are
            // false, and the inventory stays open.
            Assert.False(player.TakeInput());
            Assert.False(player.GetComponent<PlayerController>().TakeInput(false));
            Assert.True(InventoryGui.IsVisible());
            Input.SetKey(KeyCode.Tab, false);
            Input.SetKey(KeyCode.W, false);
            Host.Step();

            // Escape clears and leaves the field; the inventory stays open and lists everything.
            Host.Press(KeyCode.Escape);
            Assert.True(InventoryGui.IsVisible());
            Assert.Equal("", field.text);
            Assert.False(field.isFocused);
            Host.Step(10);
            Assert.Equal(all, Listed());
            // After Escape the field has no focus, so W reaches the game's Forward button again.
            Input.SetKey(KeyCode.W, true);
            Host.Step();
            Assert.True(ZInput.GetButton("Forward"));
            Input.SetKey(KeyCode.W, false);
        }

        [Fact]
        public void SearchBoxOffShowsNoBarAndFiltersNothing()
        {
            AtWorkbench("[CraftingSearch]\nEnabled = false\n");
            Assert.Null(Bar());
            // With search disabled, all four recipes stay listed.
            Assert.Equal(4, Listed().Length);
        }

        [Fact]
        public void MountEditorOpensEditsUndoesSavesAndCloses()
        {
            Player player = Host.Start(config: "[MountEditor]\nEnabled = true\n");
            Host.Step(2);
            // F7 without a worn pack and a stowed weapon only shows a message and leaves the
            // editor closed.
            Host.Press(KeyCode.F7);
            Assert.Contains("Equip your pack and stow a weapon first.", Host.Messages);
            Assert.False(GearMountEditor.Open);

            Host.EquipPack(player, 0);
            Host.Stow(player, "SwordIron");
            Host.Press(KeyCode.F7);
            Assert.True(GearMountEditor.Open);
            // While the editor is open the player takes no input, and the editor box is drawn with
            // this title.
            Assert.False(player.TakeInput());
            Assert.Contains("Box:OctoPack — weapon mounting", GUI.Drawn);

            // With one sword stowed there is exactly one editable mount; offset is its
            // weapon-scope offset entry.
            GearMount mount = BackpackRig.EditableMounts(player).Single();
            var offset = mount.EditorBinding.EditTarget(GearEditScope.Weapon).Offset;
            Vector3 before = offset.Value, placed = mount.Item.position;
            string saved = File.ReadAllText(Host.ConfigFile);
            GUI.Press("+");
            Host.Step(2);
            // "+" moves the offset by 0.01 on x and moves the item live, but the config file stays
            // unchanged until "Save now".
            Assert.Equal(before + new Vector3(0.01f, 0f, 0f), offset.Value);
            Assert.NotEqual(placed, mount.Item.position);
            Assert.Equal(saved, File.ReadAllText(Host.ConfigFile));
            GUI.Press("Save now");
            Host.Step();
            Assert.NotEqual(saved, File.ReadAllText(Host.ConfigFile));
            Assert.Contains("Label:Changes saved.", GUI.Drawn);

            GUI.Press("Undo last edit");
            Host.Step(2);
            // Undo restores both the offset value and the item's position.
            Assert.Equal(before, offset.Value);
            Assert.Equal(placed, mount.Item.position);

            Host.Press(KeyCode.F7);
            Assert.False(GearMountEditor.Open);
            Assert.True(player.TakeInput());
            Assert.DoesNotContain("Box:OctoPack — weapon mounting", GUI.Drawn);
            // After undo and closing, the file matches its content from before the edit again.
            Assert.Equal(saved, File.ReadAllText(Host.ConfigFile));
        }
    }
}
