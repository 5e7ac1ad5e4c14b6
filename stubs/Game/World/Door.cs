// Stand-in for the game's Door (key check) and PrivateArea (ward access check).
using System.Collections.Generic;
using UnityEngine;

public class Door : MonoBehaviour
{
    public ItemDrop m_keyItem;
    public bool m_consumeKey;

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

    /// <summary>
    /// This stub ignores flash and wardCheck; unlike the game, a ward here is never switched off
    /// and admits only its creator.
    /// </summary>
    public static bool CheckAccess(Vector3 point, float radius = 0f, bool flash = true, bool wardCheck = false)
    {
        foreach (PrivateArea area in m_allAreas)
            if ((area.transform.position - point).magnitude <= area.m_radius + radius && !area.HaveLocalAccess()) return false;
        return true;
    }
}
