// Connection monitoring of the operator client: the state each monitored connection reports.
using System;
using Ixdalin.Vms.Core;

namespace Ixdalin.Vms.Frontend.Shared.ConnectionMonitoring
{
    public enum MonitoredConnectionState
    {
        NotAvailable,
        Connecting,
        Connected,
        AuthenticationFailed,
        AuthenticationExpired
    }

    public interface IMonitoredConnection
    {
        MonitoredConnectionState ConnectionState { get; }

        event EventHandler ConnectionStateChanged;

        string DebugName { get; }

        void Connect();
    }

    public interface IMonitoredConnectionProvider
    {
        IMonitoredConnection GetConnectionMonitor();
    }

    public static class MonitoredConnectionStateHelper
    {
        public static MonitoredConnectionState MapAuthenticationResultToMonitoredConnectionState(AuthenticationResult authenticationResult)
        {
            switch (authenticationResult)
            {
                case AuthenticationResult.Success:
                    return MonitoredConnectionState.Connected;
                case AuthenticationResult.ConnectionFailed:
                case AuthenticationResult.ConnectionFailure:
                case AuthenticationResult.Unspecified:
                    return MonitoredConnectionState.NotAvailable;
                case AuthenticationResult.TokenExpired:
                case AuthenticationResult.PasswordExpired:
                    return MonitoredConnectionState.AuthenticationExpired;
                default:
                    return MonitoredConnectionState.AuthenticationFailed;
            }
        }
    }
}
