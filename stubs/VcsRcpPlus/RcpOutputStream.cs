// Stand-in for Vcs.RcpPlus.RcpOutputStream (the RCP+ client library is not served): the payload of a
// request, as raw bytes.
using System.IO;

namespace Vcs.RcpPlus
{
    public class RcpOutputStream
    {
        private readonly MemoryStream bytes = new MemoryStream();

        public void write(byte[] buffer, int index, int count)
        {
            bytes.Write(buffer, index, count);
        }

        internal byte[] ToArray()
        {
            return bytes.ToArray();
        }
    }
}
