using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// Provides methods to convert one type to another.
    /// </summary>
    public static class Convert
    {
        /// <summary>
        /// Converts string sid to bytes array.
        /// </summary>
        /// <param name="SIID"> SIID in a string format. </param>
        /// <returns> Byte array representation for SIID if conversion succeeded, zero-filled byte array otherwise. </returns>
        public static byte[] SiidToByteArray(string SIID)
        {
            // Both rejection paths return eight zero bytes, the same length as a successful
            // conversion.
            List<byte> ip = new List<byte>();
            if (string.IsNullOrEmpty(SIID))
            {
                ip.AddRange(new byte[8]);
                return ip.ToArray();
            }
            string[] ar = SIID.Split(new char[] { '.' });
            // Exactly five dot-separated fields are required, e.g. "1.2.Type.000123.045"; any
            // other count yields the zero-filled result.
            if (ar.Length != 5)
            {
                ip.AddRange(new byte[8]);
                return ip.ToArray();
            }
            ip.Add(System.Convert.ToByte(ar[0]));
            ip.Add(System.Convert.ToByte(ar[1]));
            // The third field is an enum member name, parsed and written as a two-byte value; an
            // unknown name makes Enum.Parse throw.
            ip.AddRange(Ixdalin.Utilities.Convert.ToByteArray(System.Convert.ToUInt16(Enum.Parse(typeof(Common.SIIDTypes), ar[2]))));
            ip.AddRange(Ixdalin.Utilities.Convert.ToByteArray(System.Convert.ToUInt16(ar[3])));
            ip.AddRange(Ixdalin.Utilities.Convert.ToByteArray(System.Convert.ToUInt16(ar[4])));
            return ip.ToArray();
        }

        /// <summary>
        /// Inverse of SiidToByteArray: bytes 2-3, 4-5 and 6-7 are read high byte first, e.g.
        /// 0x01,0x02 gives 258.
        /// </summary>
        public static string ByteArrayToSiid(byte[] SIID)
        {
            if (SIID.Length != 8)
                return "0.0.Unknown.000000.000";

            // The fourth field is padded to six digits and the fifth to three, so 0x00,0x7B prints
            // as "000123".
            return string.Format("{0}.{1}.{2}.{3:000000}.{4:000}",
                SIID[0], SIID[1],
                (Common.SIIDTypes)((SIID[2] << 8) + SIID[3]),
                (SIID[4] << 8) + SIID[5],
                (SIID[6] << 8) + SIID[7]);
        }
    }
}
