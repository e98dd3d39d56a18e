// Server management of the operator client host: server proxies, the client factory, local files and reconnects.
using System;
using Ixdalin.Vms.Frontend.OpClient.Communication;

namespace Ixdalin.Vms.Frontend.OpClient.ServerManagementInterfaces
{
    /// <summary>A connected server as the host manages it.</summary>
    public interface ICentralServerProxy : ICentralServerProxyInfo
    {
    }

    /// <summary>Creates the clients of a server (implemented by the host).</summary>
    public interface IClientFactory
    {
        bool DoesUserPreferencesClientNeedAuthentication(ICentralServerProxy server);

        ISingleSiteClient CreateUserPreferencesClient(ICentralServerProxy server);
    }

    public interface ILocalFileHelper
    {
        string BuildUserDataFileName(Guid userId, string serverDirectoryName);
    }

    /// <summary>A client that decides on a reconnect whether it must be created anew.</summary>
    public interface IReconnectHandling
    {
        Func<ISingleSiteClient> HandleReconnectAndRecreation(ICentralServerProxy reconnectingServer);

        void InitializeNewInstance(ISingleSiteClient newInstance);
    }
}
