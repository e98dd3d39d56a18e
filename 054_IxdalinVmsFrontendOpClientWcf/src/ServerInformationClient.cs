/*
 * Answers server-information queries for one server. Server id, time zone and software version
 * come from a proxy cache, not the service; product name, video network adapter and interface IPs
 * are called on the service directly. RefreshCache fills the cache by fetching all three values
 * online in GetOnlineData. It stores the server id in a mapping cache keyed by "Mapping" and the
 * server name, and the other values in a data cache keyed by the id's string. That refresh must
 * have succeeded before GetTimeZone or GetSerializedTimeZoneInfo are called, or they throw. Every
 * cache read and write holds one static lock.
 */
using System;
using System.Net;
using Ixdalin.HostApplication.Api;
using Ixdalin.Utilities;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.Contracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.ServerInformation;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;
using log4net;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    public partial class ServerInformationClient : SingleSiteClient<IServerInformationService, IServerInformationClient>, IServerInformationClient, IServerInformationService, IVersion,
                                                   ISingleSiteClient, IProxyWithCache
    {
        #region Constants

        /// <summary>
        /// ServerIdKey is read from the mapping cache; the time zone and software version keys are
        /// read from the per-server data cache.
        /// </summary>
        private const string ServerIdKey = "ServerId";
        private const string MappingKey = "Mapping";
        private const string ServerTimeZoneKey = "timezone";
        private const string ServerSoftwareVersionKey = "SoftwareVersion";

        #endregion

        private static readonly ILog Logger = LogManager.GetLogger(typeof(ServerInformationClient));
        /// <summary>
        /// Static, so cache access is serialized across all instances for every server, not just
        /// this one.
        /// </summary>
        private static readonly object LockAgainstCrossServerAccess = new object();
        private readonly IProxyCacheManager proxyCacheManager;
        /// <summary>
        /// When not Guid.Empty, this id replaces the id the server reports, and the cache entries
        /// are stored under it.
        /// </summary>
        private readonly Guid decoratedServerId;

        /// <summary>
        /// The base receives the central server proxy and communication client; only
        /// proxyCacheManager is checked for null here. Pass Guid.Empty as decoratedServerId to keep
        /// the server's own id.
        /// </summary>
        public ServerInformationClient(ICentralServerProxyInfo centralServerProxy, IProxyCacheManager proxyCacheManager, IClient<IServerInformationService> communicationClient,
                                       Guid decoratedServerId)
            : base(centralServerProxy, communicationClient)
        {
            if (proxyCacheManager == null)
            {
                throw new ArgumentNullException(nameof(proxyCacheManager));
            }

            this.proxyCacheManager = proxyCacheManager;
            this.decoratedServerId = decoratedServerId;
        }

        /// <summary>
        /// Gets the server id.
        /// </summary>
        /// <returns>The server id. Returns Guid.Empty if the server is not available.</returns>
        public Guid GetServerId()
        {
            lock (LockAgainstCrossServerAccess)
            {
                // The mapping cache is keyed by Parent.ServerName. A server that was never
                // refreshed yields Guid.Empty.
                return proxyCacheManager.GetOrCreateCache(new[]
                {
                    MappingKey,
                    Parent.ServerName
                }).OfTypeGuid()[ServerIdKey, Guid.Empty];
            }
        }

        /// <summary>
        /// Gets the time zone information of the target server.
        /// </summary>
        /// <returns>Time zone object.</returns>
        public WcfTimeZoneInfo GetTimeZone()
        {
            // Throws InvalidOperationException through GetSerializedTimeZoneInfo when the cache
            // has no id or no time zone.
            var tz = TimeZoneInfo.FromSerializedString(GetSerializedTimeZoneInfo());

            return new WcfTimeZoneInfo
            {
                Id = tz.Id,
                DisplayName = tz.DisplayName,
                StandardName = tz.StandardName,
                DaylightName = tz.DaylightName,
                UtcOffset = tz.GetUtcOffset(DateTime.Now),
                BaseUtcOffset = tz.BaseUtcOffset,
                SupportsDaylightSavingTime = tz.SupportsDaylightSavingTime
            };
        }

        /// <summary>
        /// Returns the timezone info for time zone of the server.
        /// </summary>
        /// <returns>The <c>string</c> representation of the <see cref="TimeZoneInfo"/> of the server.</returns>
        public string GetSerializedTimeZoneInfo()
        {
            // reads from cache
            var guid = GetServerId();
            // No server id means no data cache to look in, so this fails loudly and logs the
            // current stack trace to show who called too early.
            if (guid == Guid.Empty)
            {
                var msg = $"No server id for timezone call. StackTrace:\n{Environment.StackTrace}";
                Logger.Error(msg);
                throw new InvalidOperationException(msg);
            }

            lock (LockAgainstCrossServerAccess)
            {
                // The null default signals a missing time zone, which happens if RefreshCache has
                // not stored one under this id.
                var timeZone = proxyCacheManager.GetOrCreateCache(new[] { guid.ToString() }).OfTypeSerializableTimeZone()[ServerTimeZoneKey, null];
                if (timeZone == null)
                {
                    var msg = $"No timezone stored in cache. StackTrace:\n{Environment.StackTrace}";
                    Logger.Error(msg);
                    throw new InvalidOperationException(msg);
                }

                // The cached TimeZoneInfo is serialized back to a string for callers expecting the
                // service's string form.
                return timeZone.TimeZone.ToSerializedString();
            }
        }

        public NetworkAdapterInfo GetVideoNetworkAdapterInfo()
        {
            return Client.Session.CallOperation(proxy => proxy.GetVideoNetworkAdapterInfo());
        }

        /// <summary>
        /// Gets the software version from the server.
        /// </summary>
        /// <returns>Returns the software version</returns>
        public string GetSoftwareVersion()
        {
            // Unlike the time zone lookup, a missing server id is not an error here; an empty
            // string is returned.
            var guid = GetServerId();
            if (guid == Guid.Empty)
            {
                Logger.Error("No server id for GetSoftwareVersion call. Returning default.");
                return string.Empty;
            }

            lock (LockAgainstCrossServerAccess)
            {
                // Yields an empty string when no version is cached. That includes servers where
                // GetOnlineData skipped the call, because RefreshCache then stores an empty
                // string.
                return proxyCacheManager.GetOrCreateCache(new[] { guid.ToString() }).OfTypeString()[ServerSoftwareVersionKey, string.Empty];
            }
        }

        /// <summary>
        /// Gets the product name.
        /// </summary>
        /// <returns>Product name of the server.</returns>
        public string GetProductName()
        {
            return Client.Session.CallOperation(proxy => proxy.GetProductName());
        }

        /// <summary>
        /// Gets the ip address(es) according to the interface name.
        /// </summary>
        /// <param name="interfaceName">The name of the interface.</param>
        /// <returns>The ip address(es).</returns>
        public IPAddress[] GetIpsForInterfaceName(string interfaceName)
        {
            if (interfaceName == null)
            {
                throw new ArgumentNullException(nameof(interfaceName));
            }

            IPAddress[] networkAddress = null;

            // The finally closes the cached session even when the call throws, so no session stays
            // open after this one-off query.
            try
            {
                networkAddress = Client.Session.CallOperation(proxy => proxy.GetIpsForInterfaceName(interfaceName));
            }
            finally
            {
                Client.CloseCachedSessionAsynchronously();
            }

            // A null reply from the service becomes a one-element array holding IPAddress.None, so
            // callers always get a non-null array.
            return networkAddress ?? new[]
            {
                IPAddress.None
            };
        }

        /// <summary>
        /// Retrieve the remote server's (MVS or Management Server) name or IP address from open channel.
        /// </summary>
        /// <returns>The name or IP of the remote server.</returns>
        public string GetRemoteServerNameOrIp()
        {
            return string.Empty;
        }

        #region IProxyWithCache implementation

        /// <summary>
        /// Gets all server specific data online.
        /// </summary>
        /// <param name="serverId">The server id.</param>
        /// <param name="timeZone">The time zone.</param>
        /// <param name="softwareVersion">The software version.</param>
        /// <exception cref="EndpointNotFoundException">Thrown if the specified server is not available.</exception>
        private void GetOnlineData(out Guid serverId, out SerializableTimeZone timeZone, out string softwareVersion)
        {
            // Defaults are set first so the out values are defined on every path. The caller uses
            // them only when no exception escapes.
            serverId = Guid.Empty;
            timeZone = null;
            softwareVersion = string.Empty;

            try
            {
                serverId = Client.Session.CallOperation(proxy => proxy.GetServerId());

                var tz = Client.Session.CallOperation(proxy => proxy.GetSerializedTimeZoneInfo());
                if (tz == null)
                {
                    // A missing time zone is reported as EndpointNotFoundException, so
                    // RefreshCache sets endpointNotFound for it.
                    throw new System.ServiceModel.EndpointNotFoundException("Unable to obtain serverId from ServerInformationService.");
                }

                timeZone = new SerializableTimeZone(TimeZoneInfo.FromSerializedString(tz));

                var computerVersion = Client.Session.CallOperation(proxy => ((IVersion)proxy).GetVersion());

                // GetSoftwareVersion is called only when MinVersion reports it available for the
                // server's version; otherwise softwareVersion stays empty.
                if (MinVersion.IsMethodAvailable<IServerInformationService>(nameof(IServerInformationService.GetSoftwareVersion), computerVersion))
                {
                    softwareVersion = Client.Session.CallOperation(proxy => proxy.GetSoftwareVersion());
                }
            }
            finally
            {
                // The override runs in finally, so a non-empty decorated id always wins over the
                // id the server reported.
                if (decoratedServerId != Guid.Empty)
                {
                    serverId = decoratedServerId;
                }

                Client.CloseCachedSessionAsynchronously();
            }
        }

        /// <summary>
        /// Checks the cache for consistency.
        /// </summary>
        /// <returns>
        /// True if the cache contains all needed information, otherwise false.
        /// </returns>
        public bool HasConsistentData()
        {
            // Only the server id mapping and the time zone are checked; a missing software version
            // still counts as consistent.
            lock (LockAgainstCrossServerAccess)
            {
                var guid = proxyCacheManager.GetOrCreateCache(new[]
                {
                    MappingKey,
                    Parent.ServerName
                }).OfTypeGuid()[ServerIdKey, Guid.Empty];

                if (guid == Guid.Empty)
                {
                    return false;
                }

                var timeZone = proxyCacheManager.GetOrCreateCache(new[] { guid.ToString() }).OfTypeSerializableTimeZone()[ServerTimeZoneKey, null];
                if (timeZone == null)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Returns true only after new data was written and flushed. EndpointNotFoundException sets
        /// endpointNotFound and returns false; other exceptions not flagged by IsCritical return
        /// false; flagged ones propagate.
        /// </summary>
        public bool RefreshCache(out bool endpointNotFound)
        {
            endpointNotFound = false;
            Guid serverId;
            SerializableTimeZone timeZone;
            string softwareVersion;
            try
            {
                GetOnlineData(out serverId, out timeZone, out softwareVersion);
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                Logger.Info($"GetOnlineData failed to retrieve current data from server {Parent.ServerName}. {ex.Message}");
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug("Exception Details:", ex);
                }

                endpointNotFound = true;
                return false;
            }
            catch (Exception ex) when(!ex.IsCritical())
            {
                Logger.Info($"GetOnlineData failed to retrieve current data from server {Parent.ServerName}.", ex);
                return false;
            }

            // If the server reports Guid.Empty and there is no decorated id, nothing is cached and
            // false is returned.
            if (serverId != Guid.Empty)
            {
                lock (LockAgainstCrossServerAccess)
                {
                    // The mapping entry is written first, so later reads of the data cache find it
                    // under the same id.
                    proxyCacheManager.GetOrCreateCache(new[]
                    {
                        MappingKey,
                        Parent.ServerName
                    }).OfTypeGuid()[ServerIdKey] = serverId;
                    var dataCache = proxyCacheManager.GetOrCreateCache(new[] { serverId.ToString() });
                    dataCache.OfTypeSerializableTimeZone()[ServerTimeZoneKey] = timeZone;
                    // The version is always written, even when empty, replacing any earlier cached
                    // value.
                    dataCache.OfTypeString()[ServerSoftwareVersionKey] = softwareVersion;

                    // Flush is called inside the lock, so no other instance sees a half-written
                    // cache before it is flushed.
                    proxyCacheManager.Flush();

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the software version of the computer.
        /// </summary>
        /// <param name="softwareVersion">The software version.</param>
        /// <returns>Returns true if the version is valid. Otherwise false.</returns>
        public bool TryGetSoftwareVersion(out Version softwareVersion)
        {
            // Parsing uses the Version constructor, which needs at least major and minor parts.
            // For example, "4.2.1" succeeds, while "4" or "abc" throws, is logged as two warnings,
            // and returns false.
            softwareVersion = null;
            var softwareVersionString = GetSoftwareVersion();
            if (!string.IsNullOrEmpty(softwareVersionString))
            {
                try
                {
                    softwareVersion = new Version(softwareVersionString);
                    return true;
                }
                catch (Exception ex) when(!ex.IsCritical())
                {
                    Logger.Warn($"GetSoftwareVersion returned an invalid version string for server {Parent.ServerName}: '{softwareVersionString}'.");
                    Logger.Warn($"The constructor Version(versionString) failed with {ex.GetType().Name} - {ex.Message}");
                }
            }

            return false;
        }

        #endregion
    }
}
