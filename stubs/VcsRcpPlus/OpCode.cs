// Stand-in for Vcs.RcpPlus.OpCode (the RCP+ client library is not served): a command as it goes on the
// wire, tag << 16 | data type << 8 | version << 4 | read/write, e.g. 0x002F1030 reads tag 0x002F as a
// string. Callers cast their values to it.
namespace Vcs.RcpPlus
{
    public enum OpCode : uint
    {
    }
}
