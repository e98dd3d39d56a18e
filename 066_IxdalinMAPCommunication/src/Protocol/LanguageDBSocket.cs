namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// Socket of the panel's language database (opened through
    /// DatabaseConnectionProtocol); it offers the RPC commands all database sockets share.
    /// </summary>
    public class LanguageDBSocket : DatabaseSocket
    {
        internal LanguageDBSocket()
        {
        }
    }
}
