/*
 * Requires every whitespace-separated query term to occur in the name, ignoring case and order:
 * "sw iron" matches "Iron Sword", and a blank query matches everything.
 */
using System;

namespace OctoPack
{
    internal static class CraftingSearchMatch
    {
        internal static bool Matches(string name, string query)
        {
            if (string.IsNullOrWhiteSpace(query)) return true;
            if (string.IsNullOrEmpty(name)) return false;
            foreach (string term in query.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                if (name.IndexOf(term, StringComparison.CurrentCultureIgnoreCase) < 0) return false;
            return true;
        }
    }
}
