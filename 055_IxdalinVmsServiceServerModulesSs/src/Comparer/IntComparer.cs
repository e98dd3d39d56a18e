/*
 * Compares two integers with explicit equality and less-than checks, so the result is always -1, 0
 * or 1.
 */
using System.Collections.Generic;

namespace Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider.Comparer
{
    public class IntComparer : IComparer<int>
    {
        public static readonly IntComparer Instance = new IntComparer();

        public int Compare(int x, int y)
        {
            if (x == y) return 0;
            return (x < y) ? -1 : 1;
        }
    }
}
