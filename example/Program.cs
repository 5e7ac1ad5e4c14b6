// The start: what BepInEx and the game do to run the plug-in, and no more. It builds the game's
// world from the stand-ins, loads BackpackPlugin as the chainloader does, crafts and equips a pack
// for the local player at the workbench, walks a few steps and prints the plug-in's log.
using System.IO;
using BepInEx;
using BepInEx.Bootstrap;
using OctoPack;
using UnityEngine;

static class Program
{
    static void Main()
    {
        string root = Path.Combine(Path.GetTempPath(), "octopack-example");
        if (Directory.Exists(root)) Directory.Delete(root, true);
        Paths.SetRoot(root);
        BepInEx.Logging.Logger.LineWritten += System.Console.WriteLine;
        Player player = GameWorld.Build();
        Chainloader.LoadPlugin<BackpackPlugin>();
        Engine.Step();
        Inventory inventory = player.GetInventory();
        inventory.AddItem("DeerHide", 10, 1, 0, 0L, "");
        inventory.AddItem("LeatherScraps", 10, 1, 0, 0L, "");
        inventory.AddItem("BoneFragments", 4, 1, 0, 0L, "");
        inventory.AddItem("Resin", 2, 1, 0, 0L, "");
        GameObject bench = Object.Instantiate(ZNetScene.instance.GetPrefab("piece_workbench"));
        player.SetCraftingStation(bench.GetComponent<CraftingStation>());
        InventoryGui gui = InventoryGui.instance;
        gui.Show(null);
        gui.SetRecipe(gui.m_availableRecipes.FindIndex(r => r.name == "Recipe_OctoPack_Traveller"));
        gui.m_craftButton.onClick.Invoke();
        gui.Hide();
        ItemDrop.ItemData pack = inventory.GetAllItems().Find(i => i.m_shared.m_name.Contains("Pack"));
        player.UseItem(inventory, pack, true);
        player.SetMoveDir(Vector3.forward);
        for (int i = 0; i < 120; i++) Engine.Step();
        player.SetMoveDir(Vector3.zero);
        for (int i = 0; i < 60; i++) Engine.Step();
        System.Console.WriteLine("Pack root: " + (BackpackPlugin.GetPackRoot(player) ? BackpackPlugin.GetPackRoot(player).name : "none"));
        Chainloader.Unload();
    }
}
