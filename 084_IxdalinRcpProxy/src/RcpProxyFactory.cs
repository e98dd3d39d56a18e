/*
 * Creates the concrete RCP client provider and VSG manager behind their interfaces, so that
 * callers can substitute a different factory.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.RcpProxy
{
    [ExcludeFromCodeCoverage]
    public class RcpProxyFactory : IRcpProxyFactory
    {
        public IRcpClientProvider CreateRcpClientProvider(string connectionString)
        {
            return new RcpClientProvider(connectionString);
        }

        public IVsgRcpManager CreateVsgRcpManager(IRcpClientProvider rcpClient)
        {
            return new VsgRcpManager(rcpClient);
        }
    }
}
