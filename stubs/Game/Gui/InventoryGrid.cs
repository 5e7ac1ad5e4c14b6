// Stand-in for the game's InventoryGrid, its cell elements and tooltips: one element per inventory cell.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InventoryGrid : MonoBehaviour
{
    public enum Modifier { Select, Split, Move, Drop }

    public class Element : MonoBehaviour
    {
        public Vector2i m_pos;
        public Image m_icon;
        public TMP_Text m_amount;
        public GameObject m_equiped;
        public UITooltip m_tooltip;
        public Button m_button;
        public bool m_canBeDroppedOn = true;
        public Vector2i Position => m_pos;
    }

    public GameObject m_elementPrefab;
    public RectTransform m_gridRoot;
    public float m_elementSpace = 70f;
    public Inventory m_inventory;
    public List<Element> m_elements = new List<Element>();
    public int m_width, m_height;
    public Action<InventoryGrid, ItemDrop.ItemData, Vector2i, Modifier> m_onSelected;

    public Inventory GetInventory() => m_inventory;

    public void UpdateInventory(Inventory inventory, Player player, ItemDrop.ItemData dragItem)
    {
        m_inventory = inventory;
        UpdateGui(player, dragItem);
    }

    public void UpdateGui(Player player, ItemDrop.ItemData dragItem)
    {
        int width = m_inventory.GetWidth(), height = m_inventory.GetHeight();
        if (width != m_width || height != m_height)
        {
            foreach (Element old in m_elements) Destroy(old.gameObject);
            m_elements.Clear();
            m_width = width; m_height = height;
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    GameObject go = Instantiate(m_elementPrefab, m_gridRoot);
                    go.SetActive(true);
                    (go.transform as RectTransform).anchoredPosition = new Vector2(x, -y) * m_elementSpace;
                    Element e = go.AddComponent<Element>();
                    e.m_pos = new Vector2i(x, y);
                    e.m_icon = go.transform.Find("icon").GetComponent<Image>();
                    e.m_amount = go.transform.Find("amount").GetComponent<TMP_Text>();
                    e.m_equiped = go.transform.Find("equiped").gameObject;
                    e.m_tooltip = go.GetComponent<UITooltip>();
                    e.m_button = go.GetComponent<Button>();
                    e.m_button.onClick.AddListener(() => OnLeftClick(e));
                    m_elements.Add(e);
                }
        }
        foreach (Element e in m_elements)
        {
            ItemDrop.ItemData item = m_inventory.GetItemAt(e.m_pos.x, e.m_pos.y);
            e.m_icon.gameObject.SetActive(item != null);
            e.m_icon.sprite = item?.GetIcon();
            e.m_amount.gameObject.SetActive(item != null && item.m_shared.m_maxStackSize > 1);
            e.m_amount.text = item != null ? item.m_stack + "/" + item.m_shared.m_maxStackSize : "";
            e.m_equiped.SetActive(item != null && player && player.IsItemEquiped(item));
            e.m_icon.color = item == dragItem && item != null ? Color.grey : Color.white;
            if (item != null) e.m_tooltip.Set(item.m_shared.m_name, item.GetTooltip());
            else e.m_tooltip.Set("", "");
        }
    }

    public Element GetElement(int x, int y, int width) => m_elements[y * width + x];

    public void OnLeftClick(Element element)
    {
        Modifier mod = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) ? Modifier.Split
            : Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl) ? Modifier.Move : Modifier.Select;
        m_onSelected?.Invoke(this, m_inventory.GetItemAt(element.m_pos.x, element.m_pos.y), element.m_pos, mod);
    }

    public bool DropItem(Inventory fromInventory, ItemDrop.ItemData item, int amount, Vector2i pos)
    {
        ItemDrop.ItemData at = m_inventory.GetItemAt(pos.x, pos.y);
        if (at == item) return true;
        if (at != null && (at.m_shared.m_name != item.m_shared.m_name || at.m_shared.m_maxStackSize == 1) && item.m_stack == amount)
        {
            Vector2i from = item.m_gridPos;
            fromInventory.RemoveItem(item);
            if (!fromInventory.MoveItemToThis(m_inventory, at, at.m_stack, from.x, from.y)) { fromInventory.AddItem(item, amount, from.x, from.y); return false; }
        }
        return m_inventory.MoveItemToThis(fromInventory, item, amount, pos.x, pos.y);
    }
}

public class UITooltip : MonoBehaviour
{
    public string m_topic = "";
    public string m_text = "";

    /// <summary>
    /// Set only stores the two strings and nothing displays them, while the game's UITooltip shows
    /// them in a tooltip panel when the pointer rests on the element.
    /// </summary>
    public void Set(string topic, string text)
    {
        m_topic = topic;
        m_text = text;
    }
}

public class UIGroupHandler : MonoBehaviour
{
    public GameObject m_enableWhenActiveAndGamepad;
}
