// Stand-in for Vcs.RcpPlus.RcpHeader (the RCP+ client library is not served): the 16-byte RCP+ header
// (tag, data type, version/read-write, action, reserved, client id, session id, num, payload length),
// all big-endian. status is 0 for a reply, the error octet of an error reply, or a client-side code
// (0x101 and up) when no reply came.
namespace Vcs.RcpPlus
{
    public class RcpHeader
    {
        internal const int Size = 16;

        public OpCode opCode;
        public byte action;
        public ushort clientId;
        public uint sessionId;
        public ushort num;
        public int status;
        internal ushort length;

        internal ushort Tag => (ushort)((uint)opCode >> 16);

        internal byte[] ToBytes()
        {
            var op = (uint)opCode;
            return new[]
            {
                (byte)(op >> 24), (byte)(op >> 16), (byte)(op >> 8), (byte)op,
                action, (byte)0,
                (byte)(clientId >> 8), (byte)clientId,
                (byte)(sessionId >> 24), (byte)(sessionId >> 16), (byte)(sessionId >> 8), (byte)sessionId,
                (byte)(num >> 8), (byte)num,
                (byte)(length >> 8), (byte)length,
            };
        }

        internal static RcpHeader FromBytes(byte[] b)
        {
            return new RcpHeader
            {
                opCode = (OpCode)((uint)b[0] << 24 | (uint)b[1] << 16 | (uint)b[2] << 8 | b[3]),
                action = b[4],
                clientId = (ushort)(b[6] << 8 | b[7]),
                sessionId = (uint)b[8] << 24 | (uint)b[9] << 16 | (uint)b[10] << 8 | b[11],
                num = (ushort)(b[12] << 8 | b[13]),
                length = (ushort)(b[14] << 8 | b[15]),
            };
        }
    }
}
