/*
 * Grid arithmetic for how many extra backpack cells an upgrade bitmask grants, which cells are
 * usable, and the resulting grid height.
 */
using System;

namespace OctoPack;

public static class BackpackCapacity
{
    public static int ExtraSlots(int mask)
    {
        int count = 0;
        for (int bit = 0; bit < 7; bit++) if ((mask & (1 << bit)) != 0) count++;
        // Each of the low 7 set bits adds 3 cells, minus 1 once any is set: mask 0 gives 4, two
        // bits give 9.
        return 4 + 3 * count - (count > 0 ? 1 : 0);
    }

    public static bool Unlocked(int x, int y, int width, int baseHeight, int extra)
    {
        return x >= 0 && x < width && y >= 0 &&
               (y < baseHeight || (y - baseHeight) * width + x < extra);
    }

    public static int Height(int width, int baseHeight, int extra, int occupiedLastRow)
    {
        // Ceiling division of extra cells into rows, never fewer than the last occupied row needs.
        return Math.Max(baseHeight + (extra + width - 1) / width, occupiedLastRow + 1);
    }
}
