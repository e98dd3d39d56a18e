//! Ixdalin VSG RcpProxy namespace
namespace Ixdalin.RcpProxy
{
    //! @brief The interface to create VSG RCP Manager instance.
    public interface IRcpProxyFactory
    {
        //! @brief Creates the VSG RCP Manager instance.
        IVsgRcpManager CreateVsgRcpManager(IRcpClientProvider rcpClient);

        //! @brief Creates the RCP connection provider instance.
        IRcpClientProvider CreateRcpClientProvider(string connectionString);
    }
}
