using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.Communication.Client;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Tests
{
    /// <summary>Hands out in-process service objects as channels and counts them.</summary>
    internal sealed class ChannelSource<T> : IChannelSource<T>
    {
        private readonly Func<T> create;

        public ChannelSource(Func<T> create)
        {
            this.create = create;
        }

        public int Created { get; private set; }

        public T CreateChannel()
        {
            Created++;
            return create();
        }
    }

    internal sealed class ServerInfo : ICentralServerProxyInfo, ICentralServerProxyInfoParent, ICredentialProvider
    {
        private readonly Dictionary<string, Version> versions;

        public ServerInfo(Guid serverId, params (string Service, string Version)[] serviceVersions)
        {
            ServerId = serverId;
            MainServerId = serverId;
            versions = serviceVersions.ToDictionary(s => s.Service, s => new Version(s.Version));
        }

        public string ServerName => "server-" + ServerId.ToString("N").Substring(0, 6);
        public string ServerDisplayName => ServerName;
        public string ServerNameForConnection => ServerName;
        public string ServerDirectoryName => ServerName;
        public Guid ServerId { get; }
        public bool IsMainServer => true;
        public bool IsSshConnection => false;
        public bool IsSshClientConnected => false;
        public UserCredentials Credentials { get; set; } = new UserCredentials("operator", null);
        public ICredentialProvider CredentialProvider => this;
        public bool HasInvalidUserCredentials { get; set; }
        public ServerConnectionState ServerConnectionState { get; set; } = ServerConnectionState.CentralServerConnectionConnected;
        public ICentralServerProxyInfoParent Parent => this;
        public Guid MainServerId { get; set; }
        public ICentralServerProxyInfo MainServerInfo => this;
        public IReadOnlyDictionary<int, int> GetVmsServicePortMapping() => new Dictionary<int, int>();
        public IEnumerable<Version> GetServiceVersions(string serviceName) => versions.TryGetValue(serviceName, out var v) ? new[] { v } : new Version[0];
    }
}
