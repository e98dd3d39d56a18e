/*
 * Orders byte arrays lexicographically: null comes before any array, and the first differing byte
 * decides the result.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider.Comparer
{
    public class ByteArrayComparer : IComparer<byte[]>
    {
        public static readonly ByteArrayComparer Instance = new ByteArrayComparer();

        public int Compare(byte[] x, byte[] y)
        {
            if (x == null) return (y != null) ? -1 : 0;
            if (y == null) return 1;
            for (int i = 0; i < Math.Min(x.Length, y.Length); i++)
            {
                int result = IntComparer.Instance.Compare(x[i], y[i]);
                if (result != 0) return result;
            }
            // Reached only when one array is a prefix of the other, so the shorter one comes
            // first: {1, 2} against {1, 2, 0} gives -1.
            return IntComparer.Instance.Compare(x.Length, y.Length);
        }
    }
}
