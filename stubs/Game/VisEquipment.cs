// Stand-in for the game's VisEquipment: per-frame visual update attaching hand, back and shoulder items to the model's bones.
using System.Collections.Generic;
using UnityEngine;

public class VisEquipment : MonoBehaviour
{
    public SkinnedMeshRenderer m_bodyModel;
    public Transform m_leftHand, m_rightHand, m_backShield, m_backMelee, m_backTwohandedMelee, m_backBow, m_backTool, m_backAtgeir, m_shoulder;
    public bool m_isPlayer;
    public bool m_isArmorStand;
    public Player m_playerComponent;
    public string m_leftItem = "", m_rightItem = "", m_leftBackItem = "", m_rightBackItem = "", m_shoulderItem = "";
    public int m_leftItemVariant, m_leftBackItemVariant, m_shoulderItemVariant;
    public GameObject m_leftItemInstance, m_rightItemInstance, m_leftBackItemInstance, m_rightBackItemInstance;
    public List<GameObject> m_shoulderItemInstances;
    public int m_currentLeftItemHash, m_currentRightItemHash, m_currentLeftBackItemHash, m_currentRightBackItemHash, m_currentShoulderItemHash;
    public int m_currentLeftBackItemVariant;

    public virtual void Awake()
    {
        m_playerComponent = GetComponent<Player>();
        m_isPlayer |= m_playerComponent;
    }

    public virtual void Update() => UpdateVisuals();

    public void SetLeftItem(string name, int variant)
    {
        m_leftItem = name;
        m_leftItemVariant = variant;
    }

    public void SetRightItem(string name) => m_rightItem = name;

    public void SetLeftBackItem(string name, int variant)
    {
        m_leftBackItem = name;
        m_leftBackItemVariant = variant;
    }

    public void SetRightBackItem(string name) => m_rightBackItem = name;

    public void SetShoulderItem(string name, int variant)
    {
        m_shoulderItem = name;
        m_shoulderItemVariant = variant;
    }

    static int Hash(string name) => string.IsNullOrEmpty(name) ? 0 : name.GetStableHashCode();

    /// <summary>
    /// This stub rebuilds only the hand, back and shoulder items from the Set calls; the game's
    /// UpdateVisuals also handles the helmet, chest, legs, hair and beard, and takes the item names
    /// from the networked record.
    /// </summary>
    public void UpdateVisuals()
    {
        int hash = Hash(m_leftItem);
        if (hash != m_currentLeftItemHash)
        {
            Remove(m_leftItemInstance);
            m_currentLeftItemHash = hash;
            m_leftItemInstance = hash != 0 ? AttachItem(hash, m_leftItemVariant, m_leftHand, true, false, 0) : null;
        }
        hash = Hash(m_rightItem);
        if (hash != m_currentRightItemHash)
        {
            Remove(m_rightItemInstance);
            m_currentRightItemHash = hash;
            m_rightItemInstance = hash != 0 ? AttachItem(hash, 0, m_rightHand, true, false, 0) : null;
        }
        hash = Hash(m_leftBackItem);
        if (hash != m_currentLeftBackItemHash || m_leftBackItemVariant != m_currentLeftBackItemVariant)
        {
            Remove(m_leftBackItemInstance);
            m_currentLeftBackItemHash = hash;
            m_currentLeftBackItemVariant = m_leftBackItemVariant;
            m_leftBackItemInstance = hash != 0 ? AttachBackItem(hash, m_leftBackItemVariant, false) : null;
        }
        hash = Hash(m_rightBackItem);
        if (hash != m_currentRightBackItemHash)
        {
            Remove(m_rightBackItemInstance);
            m_currentRightBackItemHash = hash;
            m_rightBackItemInstance = hash != 0 ? AttachBackItem(hash, 0, true) : null;
        }
        hash = Hash(m_shoulderItem);
        if (hash != m_currentShoulderItemHash)
        {
            if (m_shoulderItemInstances != null) foreach (GameObject instance in m_shoulderItemInstances) Remove(instance);
            m_currentShoulderItemHash = hash;
            GameObject cape = hash != 0 ? AttachItem(hash, m_shoulderItemVariant, m_shoulder, true, false, 0) : null;
            m_shoulderItemInstances = cape ? new List<GameObject> { cape } : null;
        }
    }

    static void Remove(GameObject instance)
    {
        if (!instance) return;
        instance.SetActive(false);
        Destroy(instance);
    }

    public GameObject AttachBackItem(int hash, int variant, bool rightHand)
    {
        GameObject prefab = ObjectDB.instance ? ObjectDB.instance.GetItemPrefab(hash) : null;
        if (!prefab) return null;
        Transform joint = prefab.GetComponent<ItemDrop>().m_itemData.m_shared.m_itemType switch
        {
            ItemDrop.ItemData.ItemType.Shield => m_backShield,
            ItemDrop.ItemData.ItemType.Bow => m_backBow,
            ItemDrop.ItemData.ItemType.Tool => m_backTool,
            ItemDrop.ItemData.ItemType.Torch => rightHand ? m_backMelee : m_backTool,
            ItemDrop.ItemData.ItemType.Attach_Atgeir => m_backAtgeir,
            ItemDrop.ItemData.ItemType.TwoHandedWeapon or ItemDrop.ItemData.ItemType.TwoHandedWeaponLeft => m_backTwohandedMelee,
            _ => m_backMelee
        };
        return AttachItem(hash, variant, joint, false, true, 0);
    }

    /// <summary>
    /// This stub ignores variant, enableEquipEffects and backAttach; the game's AttachItem uses
    /// them when it sets up the attached copy, for example to pick the item's style variant.
    /// </summary>
    public GameObject AttachItem(int itemHash, int variant, Transform joint, bool enableEquipEffects, bool backAttach, int quality)
    {
        GameObject prefab = ObjectDB.instance ? ObjectDB.instance.GetItemPrefab(itemHash) : null;
        Transform attach = prefab ? prefab.transform.Find("attach") : null;
        if (!attach || !joint) return null;
        GameObject instance = Instantiate(attach.gameObject, joint);
        instance.SetActive(true);
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localRotation = Quaternion.identity;
        return instance;
    }
}
