/*
 * Resolves an optional external equipment API and passive-tree row type by name through reflection
 * the first time Present is read, binds their static methods to typed delegates, and routes every
 * query through Present. When they are absent, the game's own inventory behaviour is used instead.
 * The lookup runs once per session, and if any required member is missing, owns stays null and
 * Present stays false.
 */
using System;
using System.Reflection;
using HarmonyLib;

namespace OctoPack;

internal static class PathOfValheimanBridge
{
    internal const string Guid = "examplemodder.pathofvalheiman";
    /// <summary>
    /// Set before the lookup so that a failed or partial resolution is never retried.
    /// </summary>
    private static bool searched;
    private static Func<Inventory, bool> owns;
    private static Func<Player, int> visible;
    private static Func<Player, int, bool> resize;
    private static Func<int> talent;
    private static MethodInfo cell;
    private static FieldInfo applied;
    private static FieldInfo posX, posY;
    internal static MethodInfo TalentResize { get; private set; }
    internal static MethodInfo UsedVisible { get; private set; }

    internal static bool Present
    {
        get {
            if (!searched)
            {
                searched = true;
                Type api = AccessTools.TypeByName("Valheiman.Api.Equipment");
                Type rows = AccessTools.TypeByName("PassiveTree.Gear.EquipRows");
                if (api != null && rows != null)
                {
                    MethodInfo isOwner = AccessTools.Method(rows, "Owns", [typeof(Inventory)]);
                    MethodInfo backpackRows = AccessTools.Method(api, "BackpackRows", [typeof(Player)]);
                    MethodInfo set = AccessTools.Method(api, "SetBackpackRows", [typeof(Player), typeof(int)]);
                    cell = AccessTools.Method(api, "IsCellPosition");
                    MethodInfo talentRows = AccessTools.Method(rows, "get_TalentRows");
                    applied = AccessTools.Field(AccessTools.TypeByName("PassiveTree.TradeMechanics"), "applied");
                    TalentResize = AccessTools.Method(rows, "SetTalentRows", [typeof(Player), typeof(int)]);
                    UsedVisible = AccessTools.Method(rows, "UsedVisible", [typeof(Inventory)]);
                    // All eight members must resolve before any delegate is bound, because Present
                    // tests only owns and the other delegates are called without null checks.
                    if (isOwner != null && backpackRows != null && set != null && cell != null && talentRows != null
                        && applied != null && TalentResize != null && UsedVisible != null)
                    {
                        owns = (Func<Inventory, bool>)Delegate.CreateDelegate(typeof(Func<Inventory, bool>), isOwner);
                        visible = (Func<Player, int>)Delegate.CreateDelegate(typeof(Func<Player, int>), backpackRows);
                        resize = (Func<Player, int, bool>)Delegate.CreateDelegate(typeof(Func<Player, int, bool>), set);
                        talent = (Func<int>)Delegate.CreateDelegate(typeof(Func<int>), talentRows);
                    }
                }
            }
            return owns != null;
        }
    }

    internal static bool Owns(Inventory inv)
    {
        return Present && owns(inv);
    }

    internal static int Visible(Player p)
    {
        // Without the external owner, the inventory's own height is the visible row count.
        return !Owns(p.GetInventory()) ? p.GetInventory().GetHeight() : visible(p);
    }

    internal static int TalentRows(Player p)
    {
        // Uses the static talent-row getter when the inventory is owned and the static applied
        // field otherwise. Negative values clamp to 0, and 0 is returned when the API is absent.
        return !Present ? 0 : Math.Max(0, Owns(p.GetInventory())
            ? talent()
            : (int)applied.GetValue(null));
    }

    internal static bool IsCell(Player p, object position)
    {
        if (!p || position == null || !Owns(p.GetInventory())) return false;
        // Field handles come from the first position object's type and are reused for later calls.
        if (posY == null) { posX = AccessTools.Field(position.GetType(), "x"); posY = AccessTools.Field(position.GetType(), "y"); }
        int x = (int)posX.GetValue(position), y = (int)posY.GetValue(position), start = visible(p);
        // The cell must lie within the inventory width and within the eight rows that start at the
        // visible row count. For example, with 4 visible rows, y from 4 to 11 passes before the
        // external check runs.
        return x >= 0 && x < p.GetInventory().GetWidth() && y >= start && y < start + 8 && (bool)cell.Invoke(null, [p, position]);
    }

    internal static bool Resize(Player p, int rows)
    {
        if (!Owns(p.GetInventory()) || rows < 1 || rows > 32) return false;
        // A request for the current row count returns true without calling the setter. Rows
        // outside 1 to 32 are rejected first.
        return visible(p) == rows || resize(p, rows);
    }
}
