// Stand-in for the game's InventoryGui: inventory/container panels, item drag, crafting list and crafting.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the local player's inventory grid, an optional container grid and a recipe list in step
/// with Player.m_localPlayer. Show or the Inventory button opens the panel, and Update refreshes
/// both grids every frame while it is open. Grid clicks go to OnSelectedItem, which either picks an
/// item up into the drag fields or drops the held one. Hide clears the drag item and the container
/// before it deactivates the root.
/// </summary>
public class InventoryGui : MonoBehaviour
{
    public static InventoryGui instance;
    public GameObject m_inventoryRoot;
    public RectTransform m_player, m_container, m_recipeListRoot;
    public InventoryGrid m_playerGrid, m_containerGrid;
    public TMP_Text m_armor, m_weight, m_recipeName, m_containerName;
    public GameObject m_recipeElementPrefab;
    public float m_recipeListSpace = 30f;
    public Button m_craftButton;
    public Container m_currentContainer;
    public ItemDrop.ItemData m_dragItem;
    public Inventory m_dragInventory;
    public int m_dragAmount = 1;
    public GameObject m_dragGo;
    public Recipe m_craftRecipe;
    public List<Recipe> m_availableRecipes = new List<Recipe>();
    public List<GameObject> m_recipeList = new List<GameObject>();

    public void Awake()
    {
        instance = this;
        m_playerGrid.m_onSelected = OnSelectedItem;
        m_containerGrid.m_onSelected = OnSelectedItem;
        m_craftButton.onClick.AddListener(OnCraftPressed);
        m_inventoryRoot.SetActive(false);
    }

    public void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    public static bool IsVisible() => instance && instance.m_inventoryRoot.activeSelf;

    public void Show(Container container)
    {
        Player player = Player.m_localPlayer;
        if (!player || player.IsDead()) return;
        m_inventoryRoot.SetActive(true);
        m_currentContainer = container;
        UpdateInventory(player);
        UpdateContainer(player);
        UpdateCraftingPanel(true);
    }

    public void Hide()
    {
        if (!IsVisible()) return;
        SetupDragItem(null, null, 1);
        m_currentContainer = null;
        m_container.gameObject.SetActive(false);
        m_inventoryRoot.SetActive(false);
        if (Player.m_localPlayer) Player.m_localPlayer.SetCraftingStation(null);
    }

    public void Update()
    {
        Player player = Player.m_localPlayer;
        if (!IsVisible())
        {
            if (player && !player.IsDead() && ZInput.GetButtonDown("Inventory") && !PlayerController.TextOrMenuOpen()) Show(null);
            return;
        }
        if (!player || player.IsDead() || ZInput.GetButtonDown("Inventory") || ZInput.GetButtonDown("Menu")) { Hide(); return; }
        UpdateInventory(player);
        UpdateContainer(player);
        if (m_dragGo) m_dragGo.transform.position = Input.mousePosition;
    }

    public void UpdateInventory(Player player)
    {
        m_playerGrid.UpdateInventory(player.GetInventory(), player, m_dragItem);
        m_armor.text = Math.Ceiling(player.GetBodyArmor()).ToString();
        m_weight.text = Math.Ceiling(player.GetInventory().GetTotalWeight()) + "/" + Math.Ceiling(player.GetMaxCarryWeight());
    }

    public void SetInventorySize(int rows)
    {
        m_player.sizeDelta = new Vector2(m_player.sizeDelta.x, rows * m_playerGrid.m_elementSpace + 40f);
    }

    public void UpdateContainer(Player player)
    {
        if (!m_currentContainer) { m_currentContainer = null; m_container.gameObject.SetActive(false); return; }
        m_container.gameObject.SetActive(true);
        m_containerName.text = m_currentContainer.m_name;
        m_containerGrid.UpdateInventory(m_currentContainer.GetInventory(), null, m_dragItem);
    }

    public void OnSelectedItem(InventoryGrid grid, ItemDrop.ItemData item, Vector2i pos, InventoryGrid.Modifier mod)
    {
        Player player = Player.m_localPlayer;
        if (!player || player.IsDead() || player.IsTeleporting()) return;
        if (m_dragGo)
        {
            if (m_dragInventory == null || !m_dragInventory.ContainsItem(m_dragItem)) { SetupDragItem(null, null, 1); return; }
            if (m_dragInventory != grid.GetInventory() && player.IsItemEquiped(m_dragItem)) player.UnequipItem(m_dragItem, false);
            if (grid.DropItem(m_dragInventory, m_dragItem, m_dragAmount, pos)) { SetupDragItem(null, null, 1); UpdateCraftingPanel(false); }
            return;
        }
        if (item == null) return;
        if (mod == InventoryGrid.Modifier.Move)
        {
            if (!m_currentContainer) return;
            Inventory target = grid.GetInventory() == player.GetInventory() ? m_currentContainer.GetInventory() : player.GetInventory();
            if (player.IsItemEquiped(item)) player.UnequipItem(item, false);
            target.MoveItemToThis(grid.GetInventory(), item);
            return;
        }
        SetupDragItem(item, grid.GetInventory(), mod == InventoryGrid.Modifier.Split && item.m_stack > 1 ? item.m_stack / 2 : item.m_stack);
    }

    public void SetupDragItem(ItemDrop.ItemData item, Inventory inventory, int amount)
    {
        if (m_dragGo) { Destroy(m_dragGo); m_dragGo = null; }
        m_dragItem = item;
        m_dragInventory = inventory;
        m_dragAmount = amount;
        if (item == null) return;
        m_dragGo = new GameObject("drag_item", typeof(RectTransform));
        m_dragGo.transform.SetParent(transform, false);
        m_dragGo.AddComponent<Image>().sprite = item.GetIcon();
    }

    /// <summary>
    /// focusView is ignored here, while the game uses it to scroll the recipe list to the selected
    /// recipe.
    /// </summary>
    public void UpdateCraftingPanel(bool focusView = false)
    {
        Player player = Player.m_localPlayer;
        if (!player) return;
        List<Recipe> recipes = new List<Recipe>();
        player.GetAvailableRecipes(ref recipes);
        UpdateRecipeList(recipes);
    }

    public void UpdateRecipeList(List<Recipe> recipes)
    {
        foreach (GameObject old in m_recipeList) Destroy(old);
        m_recipeList.Clear();
        m_availableRecipes.Clear();
        for (int i = 0; i < recipes.Count; i++)
        {
            GameObject element = Instantiate(m_recipeElementPrefab, m_recipeListRoot);
            element.SetActive(true);
            (element.transform as RectTransform).anchoredPosition = new Vector2(0f, -i * m_recipeListSpace);
            element.GetComponentInChildren<TMP_Text>().text = Localization.instance.Localize(recipes[i].m_item.m_itemData.m_shared.m_name);
            int index = i;
            element.GetComponent<Button>().onClick.AddListener(() => SetRecipe(index));
            m_recipeList.Add(element);
            m_availableRecipes.Add(recipes[i]);
        }
        m_recipeListRoot.sizeDelta = new Vector2(m_recipeListRoot.sizeDelta.x, recipes.Count * m_recipeListSpace);
        SetRecipe(Math.Max(0, m_availableRecipes.IndexOf(m_craftRecipe)));
    }

    public void SetRecipe(int index)
    {
        m_craftRecipe = index >= 0 && index < m_availableRecipes.Count ? m_availableRecipes[index] : null;
        m_recipeName.text = m_craftRecipe ? Localization.instance.Localize(m_craftRecipe.m_item.m_itemData.m_shared.m_name) : "";
    }

    public void OnCraftPressed()
    {
        if (Player.m_localPlayer) DoCrafting(Player.m_localPlayer);
    }

    /// <summary>
    /// Crafts the moment the button is pressed; in the game the press starts a timed craft that
    /// finishes after a short delay.
    /// </summary>
    public void DoCrafting(Player player)
    {
        if (!m_craftRecipe || !player.HaveRequirements(m_craftRecipe, false, 1, 1)) return;
        if (!player.GetInventory().CanAddItem(m_craftRecipe.m_item.m_itemData, m_craftRecipe.m_amount)) { player.Message(MessageHud.MessageType.Center, "$inventory_full"); return; }
        ItemDrop.ItemData crafted = player.GetInventory().AddItem(m_craftRecipe.m_item.gameObject.name, m_craftRecipe.m_amount, 1, 0, player.GetPlayerID(), player.GetPlayerName());
        if (crafted == null) return;
        player.ConsumeResources(m_craftRecipe.m_resources, 1, -1, 1);
        player.Message(MessageHud.MessageType.TopLeft, "$msg_crafted " + crafted.m_shared.m_name);
        UpdateCraftingPanel(false);
    }
}
