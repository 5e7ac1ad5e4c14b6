// Stand-in for the game's Character, Humanoid and Player: movement, death, equipment, inventory, crafting knowledge and save/load.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Character : MonoBehaviour
{
    public float m_health = 100f;
    public float m_speed = 4f;
    public float m_runSpeed = 7f;
    public Vector3 m_moveDir;
    public bool m_run;
    public Vector3 m_currentVel;
    public ZNetView m_nview;
    public Rigidbody m_body;

    public virtual void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        m_body = GetComponent<Rigidbody>();
        if (m_nview.IsOwner() && m_nview.GetZDO().GetFloat("health", -1f) < 0f) SetHealth(m_health);
    }

    public virtual void FixedUpdate()
    {
        if (!m_nview.IsValid() || !m_nview.IsOwner()) return;
        float dt = Time.fixedDeltaTime;
        CheckDeath();
        Vector3 target = IsDead() ? Vector3.zero : m_moveDir * (m_run ? m_runSpeed : m_speed);
        m_currentVel = Vector3.MoveTowards(m_currentVel, target, 40f * dt);
        transform.position += m_currentVel * dt;
        if (m_body) m_body.linearVelocity = m_currentVel;
    }

    public void SetMoveDir(Vector3 dir) => m_moveDir = Vector3.ClampMagnitude(dir, 1f);
    public void SetRun(bool run) => m_run = run;
    public bool IsRunning() => m_run && m_moveDir.magnitude > 0.1f && !IsDead();
    public virtual bool IsTeleporting() => false;
    public virtual bool IsDead() => m_nview.IsValid() && m_nview.GetZDO().GetBool("dead");
    public float GetHealth() => m_nview.IsValid() ? m_nview.GetZDO().GetFloat("health", m_health) : m_health;

    public void SetHealth(float health)
    {
        if (m_nview.IsOwner()) m_nview.GetZDO().Set("health", Mathf.Max(0f, health));
    }

    public void CheckDeath()
    {
        if (!IsDead() && GetHealth() <= 0f) OnDeath();
    }

    public virtual void OnDeath()
    {
        m_nview.GetZDO().Set("dead", true);
        m_moveDir = Vector3.zero;
    }

    public Vector3 GetCenterPoint() => transform.position + Vector3.up;

    public virtual void Message(MessageHud.MessageType type, string msg, int amount = 0, Sprite icon = null)
    {
    }
}

public class Humanoid : Character
{
    public Inventory m_inventory = new Inventory("Inventory", null, 8, 4);
    public VisEquipment m_visEquipment;
    public ItemDrop.ItemData m_rightItem, m_leftItem, m_shoulderItem, m_hiddenRightItem, m_hiddenLeftItem;

    public override void Awake()
    {
        base.Awake();
        m_visEquipment = GetComponent<VisEquipment>();
    }

    public Inventory GetInventory() => m_inventory;

    public bool IsItemEquiped(ItemDrop.ItemData item) => item != null && (m_rightItem == item || m_leftItem == item || m_shoulderItem == item);

    public void UseItem(Inventory inventory, ItemDrop.ItemData item, bool fromInventoryGui)
    {
        inventory ??= m_inventory;
        if (!inventory.ContainsItem(item) || !item.IsEquipable()) return;
        if (IsItemEquiped(item)) UnequipItem(item, true);
        else EquipItem(item, true);
    }

    /// <summary>
    /// triggerEquipEffects is ignored here and in UnequipItem, whereas the game's Humanoid plays
    /// the item's equip effects when it is true.
    /// </summary>
    public bool EquipItem(ItemDrop.ItemData item, bool triggerEquipEffects = true)
    {
        if (IsItemEquiped(item)) return true;
        if (!m_inventory.ContainsItem(item) || !item.IsEquipable()) return false;
        switch (item.m_shared.m_itemType)
        {
            case ItemDrop.ItemData.ItemType.Shield:
                UnequipItem(m_leftItem, false);
                if (m_rightItem != null && m_rightItem.m_shared.m_itemType == ItemDrop.ItemData.ItemType.TwoHandedWeapon) UnequipItem(m_rightItem, false);
                m_leftItem = item;
                break;
            case ItemDrop.ItemData.ItemType.Bow:
            case ItemDrop.ItemData.ItemType.TwoHandedWeaponLeft:
                UnequipItem(m_leftItem, false);
                UnequipItem(m_rightItem, false);
                m_leftItem = item;
                break;
            case ItemDrop.ItemData.ItemType.TwoHandedWeapon:
                UnequipItem(m_leftItem, false);
                UnequipItem(m_rightItem, false);
                m_rightItem = item;
                break;
            case ItemDrop.ItemData.ItemType.Shoulder:
                UnequipItem(m_shoulderItem, false);
                m_shoulderItem = item;
                break;
            default:
                UnequipItem(m_rightItem, false);
                if (m_leftItem != null && m_leftItem.m_shared.m_itemType != ItemDrop.ItemData.ItemType.Shield && m_leftItem.m_shared.m_itemType != ItemDrop.ItemData.ItemType.Torch) UnequipItem(m_leftItem, false);
                m_rightItem = item;
                break;
        }
        m_hiddenLeftItem = m_hiddenRightItem = null;
        item.m_equipped = true;
        SetupEquipment();
        return true;
    }

    public void UnequipItem(ItemDrop.ItemData item, bool triggerEquipEffects = true)
    {
        if (item == null) return;
        if (m_rightItem == item) m_rightItem = null;
        if (m_leftItem == item) m_leftItem = null;
        if (m_shoulderItem == item) m_shoulderItem = null;
        if (m_hiddenRightItem == item) m_hiddenRightItem = null;
        if (m_hiddenLeftItem == item) m_hiddenLeftItem = null;
        item.m_equipped = false;
        SetupEquipment();
    }

    public void UnequipAllItems()
    {
        foreach (ItemDrop.ItemData item in new[] { m_rightItem, m_leftItem, m_shoulderItem, m_hiddenRightItem, m_hiddenLeftItem }) UnequipItem(item, false);
    }

    public void HideHandItems()
    {
        if (m_rightItem == null && m_leftItem == null) return;
        ItemDrop.ItemData right = m_rightItem, left = m_leftItem;
        UnequipItem(right, false);
        UnequipItem(left, false);
        m_hiddenRightItem = right;
        m_hiddenLeftItem = left;
        SetupEquipment();
    }

    public void ShowHandItems()
    {
        ItemDrop.ItemData right = m_hiddenRightItem, left = m_hiddenLeftItem;
        if (right != null) EquipItem(right, true);
        if (left != null) EquipItem(left, true);
    }

    public void SetupEquipment()
    {
        if (!m_visEquipment) return;
        m_visEquipment.SetRightItem(Name(m_rightItem));
        m_visEquipment.SetLeftItem(Name(m_leftItem), m_leftItem != null ? m_leftItem.m_variant : 0);
        m_visEquipment.SetRightBackItem(Name(m_hiddenRightItem));
        m_visEquipment.SetLeftBackItem(Name(m_hiddenLeftItem), m_hiddenLeftItem != null ? m_hiddenLeftItem.m_variant : 0);
        m_visEquipment.SetShoulderItem(Name(m_shoulderItem), m_shoulderItem != null ? m_shoulderItem.m_variant : 0);
    }

    static string Name(ItemDrop.ItemData item) => item != null && item.m_dropPrefab ? item.m_dropPrefab.name : "";

    public float GetBodyArmor() => m_shoulderItem != null ? m_shoulderItem.m_shared.m_armor : 0f;

    public bool Pickup(GameObject go, bool autoequip = true, bool autoPickupDelay = true)
    {
        if (IsTeleporting() || IsDead()) return false;
        ItemDrop drop = go.GetComponent<ItemDrop>();
        if (!drop) return false;
        drop.Load();
        if (!drop.CanPickup(autoPickupDelay) || m_inventory.ContainsItem(drop.m_itemData)) return false;
        ItemDrop.ItemData item = drop.m_itemData;
        if (!m_inventory.CanAddItem(item))
        {
            Message(MessageHud.MessageType.Center, "$msg_noroom");
            return false;
        }
        int stack = item.m_stack;
        if (!m_inventory.AddItem(item)) return false;
        ZNetScene.instance.Destroy(go);
        if (autoequip && item.IsWeapon() && m_rightItem == null && m_hiddenRightItem == null && m_leftItem == null && m_hiddenLeftItem == null) EquipItem(item, true);
        Message(MessageHud.MessageType.TopLeft, "$msg_added " + item.m_shared.m_name, stack, item.GetIcon());
        return true;
    }
}

public class Player : Humanoid
{
    public static Player m_localPlayer;
    public const int DataVersion = 1;
    public float m_maxCarryWeight = 300f;
    public GameObject m_tombstone;
    public CraftingStation m_currentStation;
    public bool m_teleporting;
    public bool m_isLoading;
    public HashSet<string> m_knownRecipes = new HashSet<string>();
    public HashSet<string> m_knownMaterial = new HashSet<string>();
    public HashSet<string> m_uniques = new HashSet<string>();
    public Dictionary<string, string> m_uniqueKeyValues = new Dictionary<string, string>();
    public Dictionary<string, string> m_customData = new Dictionary<string, string>();

    public override void Awake()
    {
        base.Awake();
        m_inventory.m_onChanged += OnInventoryChanged;
    }

    public void OnDestroy()
    {
        if (m_localPlayer == this) m_localPlayer = null;
    }

    public void SetLocalPlayer() => m_localPlayer = this;

    public override void FixedUpdate() => base.FixedUpdate();

    /// <summary>
    /// Empty in this stub, while the game's Player does per-frame work in LateUpdate.
    /// </summary>
    public void LateUpdate() { }

    public virtual void Update()
    {
        if (!m_nview.IsValid() || !m_nview.IsOwner()) return;
        if (TakeInput() && ZInput.GetButtonDown("Hide"))
        {
            if (m_hiddenRightItem != null || m_hiddenLeftItem != null) ShowHandItems();
            else HideHandItems();
        }
    }

    public bool TakeInput() => !PlayerController.TextOrMenuOpen() && !InventoryGui.IsVisible() && !Minimap.IsOpen() && !IsDead() && !IsTeleporting();

    public override bool IsTeleporting() => m_teleporting;
    public long GetPlayerID() => m_nview.IsValid() ? m_nview.GetZDO().GetLong("playerID") : 0L;
    public string GetPlayerName() => m_nview.IsValid() ? m_nview.GetZDO().GetString("playerName", "") : "";

    public void SetPlayerID(long playerID, string name)
    {
        m_nview.GetZDO().Set("playerID", playerID);
        m_nview.GetZDO().Set("playerName", name);
    }

    public float GetMaxCarryWeight() => m_maxCarryWeight;

    public void SetInventorySize(int rows) => m_inventory.SetHeight(rows);

    public void AddUniqueKeyValue(string key, string value) => m_uniqueKeyValues[key] = value;
    public void AddUniqueKey(string name) => m_uniques.Add(name);
    public bool HaveUniqueKey(string name) => m_uniques.Contains(name);

    public override void Message(MessageHud.MessageType type, string msg, int amount = 0, Sprite icon = null)
    {
        if (this == m_localPlayer && MessageHud.instance) MessageHud.instance.ShowMessage(type, msg, amount, icon);
    }

    public void SetCraftingStation(CraftingStation station) => m_currentStation = station;

    public void OnInventoryChanged()
    {
        if (m_isLoading) return;
        foreach (ItemDrop.ItemData item in m_inventory.GetAllItems()) AddKnownItem(item);
        UpdateKnownRecipesList();
    }

    public void AddKnownItem(ItemDrop.ItemData item)
    {
        if (m_knownMaterial.Add(item.m_shared.m_name) && this == m_localPlayer) Message(MessageHud.MessageType.TopLeft, "$msg_newitem " + item.m_shared.m_name, 0, item.GetIcon());
    }

    public void UpdateKnownRecipesList()
    {
        if (!ObjectDB.instance) return;
        foreach (Recipe recipe in ObjectDB.instance.m_recipes)
            if (recipe.m_enabled && recipe.m_item && !m_knownRecipes.Contains(recipe.m_item.m_itemData.m_shared.m_name) && HaveRequirements(recipe, true, 0))
                m_knownRecipes.Add(recipe.m_item.m_itemData.m_shared.m_name);
    }

    public void GetAvailableRecipes(ref List<Recipe> available)
    {
        foreach (Recipe recipe in ObjectDB.instance.m_recipes)
            if (recipe.m_enabled && recipe.m_item && m_knownRecipes.Contains(recipe.m_item.m_itemData.m_shared.m_name) && HaveStation(recipe)) available.Add(recipe);
    }

    public bool HaveStation(Recipe recipe)
    {
        return !recipe.m_craftingStation || m_currentStation && m_currentStation.m_name == recipe.m_craftingStation.m_name && m_currentStation.GetLevel() >= recipe.m_minStationLevel;
    }

    public bool HaveRequirements(Recipe recipe, bool discover, int qualityLevel, int amount = 1)
    {
        if (!discover && !HaveStation(recipe)) return false;
        foreach (Piece.Requirement requirement in recipe.m_resources)
        {
            if (!requirement.m_resItem) continue;
            string name = requirement.m_resItem.m_itemData.m_shared.m_name;
            int need = requirement.GetAmount(qualityLevel) * amount;
            if (discover ? need > 0 && !m_knownMaterial.Contains(name) : m_inventory.CountItems(name) < need) return false;
        }
        return true;
    }

    public void ConsumeResources(Piece.Requirement[] requirements, int qualityLevel, int itemQuality = -1, int multiplier = 1)
    {
        foreach (Piece.Requirement requirement in requirements)
            if (requirement.m_resItem) m_inventory.RemoveItem(requirement.m_resItem.m_itemData.m_shared.m_name, requirement.GetAmount(qualityLevel) * multiplier, itemQuality);
    }

    public override void OnDeath()
    {
        if (!m_nview.IsOwner()) return;
        base.OnDeath();
        CreateTombStone();
        Message(MessageHud.MessageType.Center, "$msg_youdied");
    }

    public void CreateTombStone()
    {
        if (m_inventory.NrOfItems() == 0 || !m_tombstone) return;
        UnequipAllItems();
        GameObject grave = Instantiate(m_tombstone, GetCenterPoint(), transform.rotation);
        grave.GetComponent<Container>().GetInventory().MoveInventoryToGrave(m_inventory);
    }

    public void Save(ZPackage pkg)
    {
        pkg.Write(DataVersion);
        pkg.Write(GetHealth());
        m_inventory.Save(pkg);
        foreach (ICollection<string> set in new[] { m_knownRecipes, m_knownMaterial, m_uniques })
        {
            pkg.Write(set.Count);
            foreach (string key in set) pkg.Write(key);
        }
        foreach (Dictionary<string, string> data in new[] { m_uniqueKeyValues, m_customData })
        {
            pkg.Write(data.Count);
            foreach (KeyValuePair<string, string> pair in data)
            {
                pkg.Write(pair.Key);
                pkg.Write(pair.Value);
            }
        }
    }

    public void Load(ZPackage pkg)
    {
        m_isLoading = true;
        try
        {
            if (pkg.ReadInt() != DataVersion) throw new InvalidOperationException("Unknown player data version");
            float health = pkg.ReadSingle();
            SetHealth(health > 0f ? health : m_health);
            m_inventory.Load(pkg, false);
            foreach (HashSet<string> set in new[] { m_knownRecipes, m_knownMaterial, m_uniques })
            {
                set.Clear();
                for (int i = pkg.ReadInt(); i > 0; i--) set.Add(pkg.ReadString());
            }
            foreach (Dictionary<string, string> data in new[] { m_uniqueKeyValues, m_customData })
            {
                data.Clear();
                for (int i = pkg.ReadInt(); i > 0; i--) data[pkg.ReadString()] = pkg.ReadString();
            }
            foreach (ItemDrop.ItemData item in m_inventory.GetAllItems().ToArray())
                if (item.m_equipped)
                {
                    item.m_equipped = false;
                    EquipItem(item, false);
                }
        }
        finally
        {
            m_isLoading = false;
        }
    }
}
