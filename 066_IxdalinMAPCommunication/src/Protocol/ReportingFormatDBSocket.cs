namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// Socket of the panel's reporting format database (opened through
    /// DatabaseConnectionProtocol); it offers the RPC commands all database sockets share.
    /// </summary>
    public class ReportingFormatDBSocket : DatabaseSocket
    {
        internal ReportingFormatDBSocket()
        {
        }
    }
}
