/*
 * A report is accepted only from a nonzero, known sender who owns existing data or created it when
 * none exists.
 */
namespace OctoPack
{
    internal static class KeepsakeReportPolicy
    {
        internal static bool Accept(long sender, long creator, long owner,
            bool knownPlayer, bool hasData)
        {
            return sender != 0 && knownPlayer &&
                (hasData ? owner == sender : creator == sender);
        }
    }
}
