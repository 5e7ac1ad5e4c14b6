// Jobs 11 and 12 (F8): binding the Swamp Key, crypt door access, its tooltip, the published flag,
// the keychain on the pack, and the own-cape toggle.
using System.Linq;
using UnityEngine;
using Xunit;

namespace OctoPack.Tests
{
    public class SwampKeyCapeTests
    {
        /// <summary>
        /// The bind is stored under this key. Tests read it from the character's custom data and
        /// from the player's published ZDO.
        /// </summary>
        const string Flag = "OctoPack.SwampKeyAccess.v1";
        const string Bound = "Swamp Key bound: permanent Sunken Crypt access unlocked.";
        const string Kept = "Sunken Crypt access is already unlocked. Your key was kept.";

        /// <summary>
        /// Adds the keys one at a time after three steps, then opens the inventory so that clicks
        /// reach its grid cells.
        /// </summary>
        static Player StartWithKeys(int keys)
        {
            Player player = Host.Start();
            Host.Step(3);
            for (int i = 0; i < keys; i++) player.GetInventory().AddItem("CryptKey", 1, 1, 0, 0L, "");
            InventoryGui.instance.Show(null);
            Host.Step();
            return player;
        }

        /// <summary>
        /// Counts by the shared name token, so it counts crypt keys in any cell.
        /// </summary>
        static int Keys(Player player) => player.GetInventory().CountItems("$item_cryptkey");
        static ItemDrop.ItemData Key(Player player) => player.GetInventory().GetAllItems().First(i => i.m_shared.m_name == "$item_cryptkey");

        // A left-click on the inventory cell holding the item, with the given keys held.
        static void Click(Player player, ItemDrop.ItemData item, params KeyCode[] held)
        {
            foreach (KeyCode k in held) Input.SetKey(k, true);
            Host.Step();
            // The cell button's click handler is invoked directly. Keys are set a step before and
            // released afterwards, so the handler sees them as held.
            Host.Cell(player, item.m_gridPos.x, item.m_gridPos.y).m_button.onClick.Invoke();
            foreach (KeyCode k in held) Input.SetKey(k, false);
            Host.Step();
        }

        // The tooltip text of the inventory cell that holds a key, as the grid set it this frame.
        static string Tooltip(Player player)
            => Host.Cell(player, Key(player).m_gridPos.x, Key(player).m_gridPos.y).m_tooltip.m_text;

        static Door CryptDoor()
        {
            return Object.Instantiate(ZNetScene.instance.GetPrefab("dungeon_sunkencrypt_irongate")).GetComponent<Door>();
        }

        [Fact]
        public void AltClickOnACryptKeyBindsItOnceAndKeepsFurtherKeys()
        {
            Player player = StartWithKeys(2);
            Click(player, Key(player), KeyCode.LeftAlt);
            // The first Alt-click binds: the flag is "1", one of the two keys is taken, and
            // nothing is left on the cursor.
            Assert.Equal("1", player.m_customData[Flag]);
            Assert.Equal(1, Keys(player));
            Assert.Contains(Bound, Host.Messages);
            Assert.Null(InventoryGui.instance.m_dragItem);

            // A second Alt-click after binding keeps the remaining key and shows the Kept message.
            Click(player, Key(player), KeyCode.LeftAlt);
            Assert.Equal(1, Keys(player));
            Assert.Contains(Kept, Host.Messages);
            Assert.Null(InventoryGui.instance.m_dragItem);
        }

        [Fact]
        public void ClicksOtherThanAPlainAltClickDoWhatTheGameDoes()
        {
            Player player = StartWithKeys(1);
            ItemDrop.ItemData key = Key(player);

            // A plain click picks the key up as a drag; SetupDragItem(null, null, 1) clears it
            // before the next case.
            Click(player, key);
            Assert.Same(key, InventoryGui.instance.m_dragItem);
            InventoryGui.instance.SetupDragItem(null, null, 1);

            // Alt with Shift is not a plain Alt-click, so the key is picked up as well.
            Click(player, key, KeyCode.LeftAlt, KeyCode.LeftShift);
            Assert.Same(key, InventoryGui.instance.m_dragItem);
            // Alt while dragging drops the dragged key as the game does; nothing is bound.
            Click(player, key, KeyCode.LeftAlt);
            Assert.Null(InventoryGui.instance.m_dragItem);

            // None of these clicks bound anything: there is no flag and the key is still there.
            Assert.False(player.m_customData.ContainsKey(Flag));
            Assert.Equal(1, Keys(player));
            Assert.DoesNotContain(Bound, Host.Messages);
        }

        [Fact]
        public void ABindCountsOnlyWhenTheKeyIsReallyTaken()
        {
            // Another handler of the inventory's change event throws after the key left: still bound.
            Player player = StartWithKeys(1);
            // A listener added after start throws on the key's removal. The failure is logged, and
            // the bind still counts.
            player.GetInventory().m_onChanged += () => throw new System.InvalidOperationException("listener");
            Click(player, Key(player), KeyCode.LeftAlt);
            Assert.Equal(0, Keys(player));
            Assert.Equal("1", player.m_customData[Flag]);
            Assert.Contains(Bound, Host.Messages);
            Assert.Contains("OctoPack Swamp Key inventory notification failed", Host.Log);

            // A removal that fails puts the character's data back as it was.
            var data = new System.Collections.Generic.Dictionary<string, string> { [Flag] = "0" };
            // The last argument of Bind is the removal step. When it returns false, Bind returns
            // Failed and the flag keeps its earlier "0".
            Assert.Equal(SwampKeyBindResult.Failed, SwampKeyUnlockRule.Bind(data, true, true, 1, () => false));
            Assert.Equal("0", data[Flag]);
            data.Clear();
            // Without a prior value, a failed bind leaves no key behind either.
            Assert.Equal(SwampKeyBindResult.Failed, SwampKeyUnlockRule.Bind(data, true, true, 1, () => false));
            Assert.Empty(data);
        }

        [Fact]
        public void ABoundCharacterOpensCryptDoorsWithoutAKey()
        {
            Player player = StartWithKeys(0);
            Door door = CryptDoor();
            Player remote = GameWorld.SpawnPlayer("R", false);
            remote.m_nview.GetZDO().Set(Flag, true);
            // Before the bind the local player has neither a key nor access.
            Assert.False(door.HaveKey(player));
            player.GetInventory().AddItem("CryptKey", 1, 1, 0, 0L, "");
            Host.Step();

            Click(player, Key(player), KeyCode.LeftAlt);
            Assert.Equal(0, Keys(player));
            Assert.True(door.HaveKey(player));
            // HaveKey stays false for the remote player even though its ZDO carries the flag.
            Assert.False(door.HaveKey(remote));

            // A door that consumes its key ignores the bind, so such a door still needs a real
            // key.
            door.m_consumeKey = true;
            Assert.False(door.HaveKey(player));
        }

        [Fact]
        public void TheKeyTooltipShowsTheHintBeforeBindingAndTheStatusAfter()
        {
            Player player = StartWithKeys(2);
            // Before binding, the key's tooltip carries the Alt-click hint.
            Assert.Contains("Alt + left-click in your inventory", Tooltip(player));

            Click(player, Key(player), KeyCode.LeftAlt);
            // After binding, the remaining key's tooltip shows the status instead of the hint.
            Assert.Contains("OctoPack: permanent Sunken Crypt access unlocked.", Tooltip(player));
            Assert.DoesNotContain("Alt + left-click", Tooltip(player));
        }

        static bool KeychainShown(Player p)
        {
            // The keychain counts as shown only if it exists under the player and is active in the
            // hierarchy.
            Transform chain = Host.Find(p.transform, "OctoPack_SwampKeychain");
            return chain && chain.gameObject.activeInHierarchy;
        }

        [Fact]
        public void TheFlagIsPublishedAndTheKeychainHangsOnWornPacks()
        {
            Player player = StartWithKeys(1);
            Host.EquipPack(player);
            Player remote = GameWorld.SpawnPlayer("R", false);
            // A tier under the EquippedTier key makes the remote player appear to wear a pack. Its
            // keychain then follows its own published flag.
            remote.m_nview.GetZDO().Set("OctoPack.EquippedTier.v1", 1);
            Host.Step(3);
            // Before binding, the flag is published as false and no keychain shows.
            Assert.False(player.m_nview.GetZDO().GetBool(Flag));
            Assert.False(KeychainShown(player));

            Click(player, Key(player), KeyCode.LeftAlt);
            Host.Step(3);
            // Three steps after binding, the flag is on the local ZDO and the keychain appears
            // only on the local pack.
            Assert.True(player.m_nview.GetZDO().GetBool(Flag));
            Assert.True(KeychainShown(player));
            Assert.False(KeychainShown(remote));

            remote.m_nview.GetZDO().Set(Flag, true);
            Host.Step(3);
            Assert.True(KeychainShown(remote));

            // Turning SwampKeyEnabled off hides both keychains; turning it back on shows the local
            // one again.
            Host.Plugin.SwampKeyEnabled.Value = false;
            Host.Step(2);
            Assert.False(KeychainShown(player));
            Assert.False(KeychainShown(remote));
            Host.Plugin.SwampKeyEnabled.Value = true;
            Host.Step(2);
            Assert.True(KeychainShown(player));
        }

        [Fact]
        public void F8HidesAndShowsTheOwnCapeOutsideMenus()
        {
            // The config starts with the cape visible, so the first F8 press hides it.
            Player player = Host.Start(config: "[Appearance]\nHideOwnCape = false\n");
            VisEquipment vis = player.GetComponent<VisEquipment>();
            vis.SetShoulderItem("CapeDeerHide", 0);
            Player remote = GameWorld.SpawnPlayer("R", false);
            remote.GetComponent<VisEquipment>().SetShoulderItem("CapeDeerHide", 0);
            Host.Step(3);
            // The renderers are collected once, including inactive ones, so later checks look at
            // the same objects.
            Renderer[] cape = vis.m_shoulderItemInstances[0].GetComponentsInChildren<Renderer>(true);
            Renderer[] remoteCape = remote.GetComponent<VisEquipment>().m_shoulderItemInstances[0].GetComponentsInChildren<Renderer>(true);
            Assert.NotEmpty(cape);
            Assert.All(cape, r => Assert.False(r.forceRenderingOff));

            Host.Press(KeyCode.F8);
            // F8 hides only the local cape through forceRenderingOff; the remote cape is
            // untouched, and the new value is written to the config file.
            Assert.All(cape, r => Assert.True(r.forceRenderingOff));
            Assert.All(remoteCape, r => Assert.False(r.forceRenderingOff));
            Assert.Contains("Cape hidden — effects remain active", Host.Messages);
            Assert.Contains("HideOwnCape = true", System.IO.File.ReadAllText(Host.ConfigFile));

            Host.Press(KeyCode.F8);
            Assert.All(cape, r => Assert.False(r.forceRenderingOff));
            Assert.Contains("Cape visible", Host.Messages);
            Assert.Contains("HideOwnCape = false", System.IO.File.ReadAllText(Host.ConfigFile));

            // said holds the message count. F8 with the inventory open, or with chat input
            // focused, must add no message and change neither the setting nor the cape.
            int said = Host.Messages.Length;
            InventoryGui.instance.Show(null);
            Host.Press(KeyCode.F8);
            InventoryGui.instance.Hide();
            Chat.instance.m_input.ActivateInputField();
            Host.Press(KeyCode.F8);
            Assert.Equal(said, Host.Messages.Length);
            Assert.False(Host.Plugin.HideCape.Value);
            Assert.All(cape, r => Assert.False(r.forceRenderingOff));
        }
    }
}
