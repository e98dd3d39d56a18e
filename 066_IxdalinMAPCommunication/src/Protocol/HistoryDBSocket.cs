namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// Socket of the panel's history database (opened through
    /// DatabaseConnectionProtocol); it offers the RPC commands all database sockets share.
    /// </summary>
    public class HistoryDBSocket : DatabaseSocket
    {
        internal HistoryDBSocket()
        {
        }
    }
}
