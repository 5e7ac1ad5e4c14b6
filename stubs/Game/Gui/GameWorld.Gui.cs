// Stand-in for the game's GUI scene (inventory screen, chat, game camera): the GUI part of GameWorld.Build.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameWorld
{
    static RectTransform Rect(string name, Transform parent, float w, float h, float x = 0f, float y = 0f)
    {
        RectTransform r = new GameObject(name, typeof(RectTransform)).transform as RectTransform;
        r.SetParent(parent, false);
        r.sizeDelta = new Vector2(w, h);
        r.anchoredPosition = new Vector2(x, y);
        return r;
    }

    static TMP_Text Label(string name, Transform parent, float w, float h, float x = 0f, float y = 0f)
    {
        TMP_Text text = Rect(name, parent, w, h, x, y).gameObject.AddComponent<TextMeshProUGUI>();
        text.fontSize = 18f;
        return text;
    }

    static Button Clickable(RectTransform r)
    {
        Button button = r.gameObject.AddComponent<Button>();
        button.targetGraphic = r.gameObject.AddComponent<Image>();
        return button;
    }

    static RectTransform Tab(string name, Transform parent, float y, out TMP_Text text)
    {
        RectTransform tab = Rect(name, parent, 90f, 80f, -350f, y);
        tab.gameObject.AddComponent<Image>();
        Rect(name + "_icon", tab, 32f, 32f, 0f, 16f).gameObject.AddComponent<Image>();
        text = Label(name + "_text", tab, 80f, 30f, 0f, -20f);
        return tab;
    }

    static RectTransform Backdrop(string name, Transform parent)
    {
        RectTransform r = Rect(name, parent, 0f, 320f);
        r.anchorMin = new Vector2(0f, 1f);
        r.anchorMax = new Vector2(1f, 1f);
        r.pivot = new Vector2(.5f, 1f);
        r.anchoredPosition = Vector2.zero;
        return r;
    }

    static InventoryGrid Grid(string name, Transform parent, GameObject element)
    {
        RectTransform area = Rect(name, parent, 560f, 280f, 0f, -20f);
        area.anchorMin = area.anchorMax = area.pivot = new Vector2(.5f, 1f);
        InventoryGrid grid = area.gameObject.AddComponent<InventoryGrid>();
        grid.m_gridRoot = Rect("Root", area, 560f, 280f);
        grid.m_gridRoot.anchorMin = grid.m_gridRoot.anchorMax = grid.m_gridRoot.pivot = new Vector2(0f, 1f);
        grid.m_gridRoot.anchoredPosition = Vector2.zero;
        grid.m_elementPrefab = element;
        return grid;
    }

    static partial void BuildGui(Player player)
    {
        GameObject gui = new GameObject("GUI", typeof(RectTransform));
        gui.SetActive(false);
        gui.AddComponent<Canvas>();
        RectTransform screen = gui.transform as RectTransform;
        screen.sizeDelta = new Vector2(Screen.width, Screen.height);

        RectTransform templates = Rect("Templates", screen, 100f, 100f);
        templates.gameObject.SetActive(false);
        RectTransform element = Rect("InventoryElement", templates, 64f, 64f);
        element.anchorMin = element.anchorMax = element.pivot = new Vector2(0f, 1f);
        Clickable(element);
        element.gameObject.AddComponent<UITooltip>();
        Rect("icon", element, 56f, 56f).gameObject.AddComponent<Image>();
        Label("amount", element, 60f, 20f, 0f, -20f);
        Rect("equiped", element, 64f, 64f).gameObject.AddComponent<Image>();
        RectTransform recipe = Rect("RecipeElement", templates, 300f, 28f);
        recipe.anchorMin = recipe.anchorMax = recipe.pivot = new Vector2(0f, 1f);
        Clickable(recipe);
        Label("name", recipe, 290f, 28f);

        RectTransform screenRoot = Rect("Inventory_screen", screen, Screen.width, Screen.height);
        InventoryGui inv = screenRoot.gameObject.AddComponent<InventoryGui>();
        RectTransform root = Rect("root", screenRoot, Screen.width, Screen.height);
        inv.m_inventoryRoot = root.gameObject;

        inv.m_player = Rect("Player", root, 600f, 320f, -300f, 200f);
        Backdrop("Bkg", inv.m_player).gameObject.AddComponent<Image>();
        Backdrop("Darken", inv.m_player).gameObject.AddComponent<Image>();
        Tab("Armor", inv.m_player, 100f, out inv.m_armor);
        Tab("Weight", inv.m_player, -100f, out inv.m_weight);
        RectTransform selected = Rect("selected", inv.m_player, 600f, 320f);
        Backdrop("border", selected);
        inv.m_player.gameObject.AddComponent<UIGroupHandler>().m_enableWhenActiveAndGamepad = selected.gameObject;
        inv.m_playerGrid = Grid("PlayerGrid", inv.m_player, element.gameObject);

        inv.m_container = Rect("Container", root, 600f, 320f, -300f, -140f);
        Rect("Bkg", inv.m_container, 600f, 320f).gameObject.AddComponent<Image>();
        inv.m_containerName = Label("container_name", inv.m_container, 300f, 30f, 0f, 170f);
        inv.m_containerGrid = Grid("ContainerGrid", inv.m_container, element.gameObject);
        inv.m_container.gameObject.SetActive(false);

        RectTransform crafting = Rect("Crafting", root, 400f, 640f, 350f, 0f);
        RectTransform list = Rect("RecipeList", crafting, 340f, 520f, 0f, 20f);
        ScrollRect scroll = list.gameObject.AddComponent<ScrollRect>();
        scroll.viewport = Rect("Viewport", list, 340f, 520f);
        scroll.content = inv.m_recipeListRoot = Rect("Content", scroll.viewport, 320f, 0f);
        inv.m_recipeListRoot.anchorMin = inv.m_recipeListRoot.anchorMax = inv.m_recipeListRoot.pivot = new Vector2(0f, 1f);
        inv.m_recipeListRoot.anchoredPosition = Vector2.zero;
        inv.m_recipeElementPrefab = recipe.gameObject;
        inv.m_recipeName = Label("RecipeName", crafting, 340f, 30f, 0f, 300f);
        inv.m_craftButton = Clickable(Rect("CraftButton", crafting, 200f, 40f, 0f, -280f));

        Chat chat = Rect("Chat", screen, 600f, 40f, 0f, -500f).gameObject.AddComponent<Chat>();
        chat.m_input = chat.gameObject.AddComponent<TMP_InputField>();
        gui.SetActive(true);

        new GameObject("GameCamera").AddComponent<GameCamera>();
    }
}
