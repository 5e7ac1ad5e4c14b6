// Stand-in for the game's Door (key check, open state in its ZDO) and PrivateArea (ward access check).
using System.Collections.Generic;
using UnityEngine;

public class Door : MonoBehaviour
{
    public ItemDrop m_keyItem;
    public bool m_consumeKey;
    public ZNetView m_nview;

    public void Awake() => m_nview = GetComponent<ZNetView>();

    public int GetState() => m_nview.GetZDO().GetInt("state", 0);

    public bool Interact(Humanoid character, bool hold, bool alt)
    {
        if (hold || !PrivateArea.CheckAccess(transform.position)) return false;
        if (!HaveKey(character))
        {
            character.Message(MessageHud.MessageType.Center, Localization.instance.Localize("$msg_door_needkey " + m_keyItem.m_itemData.m_shared.m_name));
            return true;
        }
        if (m_keyItem && m_consumeKey) character.GetInventory().RemoveItem(m_keyItem.m_itemData.m_shared.m_name, 1);
        bool forward = Vector3.Dot(transform.forward, (character.transform.position - transform.position).normalized) < 0f;
        if (!m_nview.IsOwner()) m_nview.ClaimOwnership();
        m_nview.GetZDO().Set("state", GetState() != 0 ? 0 : forward ? 1 : -1);
        return true;
    }

    public bool HaveKey(Humanoid player) => !m_keyItem || player.GetInventory().HaveItem(m_keyItem.m_itemData.m_shared.m_name);
}

public class PrivateArea : MonoBehaviour
{
    public static List<PrivateArea> m_allAreas = new List<PrivateArea>();
    public float m_radius = 32f;
    public long m_creator;

    public void OnEnable() => m_allAreas.Add(this);
    public void OnDisable() => m_allAreas.Remove(this);

    public bool HaveLocalAccess() => Player.m_localPlayer && m_creator == Player.m_localPlayer.GetPlayerID();

    public static bool CheckAccess(Vector3 point, float radius = 0f, bool flash = true, bool wardCheck = false)
    {
        foreach (PrivateArea area in m_allAreas)
            if ((area.transform.position - point).magnitude <= area.m_radius + radius && !area.HaveLocalAccess()) return false;
        return true;
    }
}
