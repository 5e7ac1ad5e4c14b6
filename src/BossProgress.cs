namespace OctoPack;

/// <summary>
/// The character's own boss defeats, one bit per boss in the keepsake order: bit i is set when the
/// character holds the defeat key of Prefabs[i]. The local mask is published on the character's
/// network object so that other clients show the same keepsakes.
/// </summary>
internal static class BossProgress
{
    internal const string NetworkKey = "OctoPack.BossProgress.v1";
    /// <summary>
    /// Creature prefabs of the seven bosses in keepsake order: Eikthyr, Elder, Bonemass, Moder,
    /// Yagluth, Queen, Fader.
    /// </summary>
    internal static readonly string[] Prefabs = { "Eikthyr", "gd_king", "Bonemass", "Dragon", "GoblinKing", "SeekerQueen", "Fader" };
    /// <summary>
    /// The per-character keys the game adds to a player who took part in the boss's defeat; the
    /// world-wide keys of the same name do not count.
    /// </summary>
    internal static readonly string[] DefeatKeys = { "defeated_eikthyr", "defeated_gdking", "defeated_bonemass", "defeated_dragon", "defeated_goblinking", "defeated_queen", "defeated_fader" };
    private static ZNetView publishedView;

    internal static int LocalMask => Earned(Player.m_localPlayer);

    private static int Earned(Player p)
    {
        if (!p) return 0;
        int mask = 0;
        for (int i = 0; i < DefeatKeys.Length; i++)
            if (p.HaveUniqueKey(DefeatKeys[i])) mask |= 1 << i;
        return mask;
    }

    /// <summary>
    /// The keepsakes a worn pack shows: those of the pack's tier that its wearer has also defeated.
    /// The local wearer is read from the character's record, others from the mask they published.
    /// </summary>
    internal static int MaskFor(Player p)
    {
        if (!p) return 0;
        int earned;
        if (p == Player.m_localPlayer) earned = LocalMask;
        else
        {
            ZNetView view = p.GetComponent<ZNetView>(); ZDO z = view ? view.GetZDO() : null;
            earned = z != null ? z.GetInt(NetworkKey, 0) : 0;
        }
        return PackEquipment.Mask(p) & earned;
    }

    /// <summary>
    /// Runs every frame; with publish set, the local mask is written to the character's network
    /// object when this client owns it and the value differs, so an unchanged mask costs one read.
    /// </summary>
    internal static void Tick(bool publish)
    {
        if (!publish) return;
        Player p = Player.m_localPlayer;
        if (!p) return;
        ZNetView view = p.GetComponent<ZNetView>(); ZDO z = view ? view.GetZDO() : null;
        if (!view || !view.IsOwner() || z == null) return;
        int mask = Earned(p);
        // The -1 default forces a first write, so a character without defeats still publishes 0.
        if (z.GetInt(NetworkKey, -1) != mask) z.Set(NetworkKey, mask);
        publishedView = view;
    }

    /// <summary>
    /// On unload the published mask is set back to 0, so other clients stop showing keepsakes that
    /// this client no longer keeps current.
    /// </summary>
    internal static void ClearPublished()
    {
        ZNetView view = publishedView;
        publishedView = null;
        ZDO z = view ? view.GetZDO() : null;
        if (view && view.IsOwner() && z != null && z.GetInt(NetworkKey, 0) != 0) z.Set(NetworkKey, 0);
    }
}
