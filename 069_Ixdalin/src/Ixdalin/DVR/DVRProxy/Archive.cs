/*
 * Presents one recorded video input of a DVR as a playback archive. Permission and capability
 * answers come from the flags in the sub-device info. Cursors and queries for audio, video and app
 * data are built on the shared DVRProxy. Range operations and event or timeline lookups call web
 * service endpoints formed from the connection manager's Uri and Binding. Timeline and event
 * lookups share one lazily opened PlaybackInfo client guarded by syncRoot, and any failure aborts
 * and drops it so the next call reconnects. Authentify, delete and protect each open their own
 * client and hand it to the task object they return.
 */
using System;
using System.Linq;
using System.Text;
using Ixdalin.VideoSDKs;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.InteropServices;
using System.Diagnostics;

using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
    using TimelineItem = Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TimelineItem;
    using Granularity = Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.Granularity;
    using EventType = Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.EventType;
    using IAppDataQuery = Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IAppDataQuery;
    using IMotionQuery = Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IMotionQuery;
    /// <summary>
    /// Implements IEventReader itself, so GetEventReader returns this same instance and event
    /// lookups share its PlaybackInfo client.
    /// </summary>
    class Archive : Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IArchive, IEventReader, IDisposable
    {
        private DVRProxy dvrProxy;
        private Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo subDeviceInfo;
        /// <summary>
        /// Shared PlaybackInfo channel: created on first access through Client, set back to null by
        /// Abort after a failure and by Dispose.
        /// </summary>
        private PlaybackInfoClient client;
        /// <summary>
        /// Once true, Client throws ObjectDisposedException instead of opening a new channel.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Serializes creation, abort and disposal of the shared client so concurrent callers never
        /// open two PlaybackInfo channels or use one that is being dropped.
        /// </summary>
        private object syncRoot = new object();

        internal Archive(DVRProxy dvrProxy, Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo subDeviceInfo)
        {
            this.dvrProxy = dvrProxy;
            this.subDeviceInfo = subDeviceInfo;
        }

        /// <summary>
        /// Builds the client at Uri + "/PlaybackInfo" on first use and reuses it until Abort or
        /// Dispose clears the field.
        /// </summary>
        private PlaybackInfoClient Client
        {
            get
            {
                lock (syncRoot)
                {
                    if (disposed)
                    {
                        throw new ObjectDisposedException("Archive");
                    }
                    if (client == null)
                    {
                        client = new PlaybackInfoClient(this.Binding, new EndpointAddress(this.Uri + "/PlaybackInfo"));
                        client.Open();
                        // Initialize must come after Open; it ties the session to the user's
                        // credentials and this sub-device Id before any query is sent.
                        client.Initialize(this.UserCredentials, this.Id);
                    }
                    return client;
                }

            }
        }

        /// <summary>
        /// Every permission check reads UserPermissions through this cast, which throws
        /// InvalidCastException if the stored info is not a VideoInputInfo.
        /// </summary>
        private Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.VideoInputInfo VideoInputInfo
        {
            get
            {
                return (Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.VideoInputInfo)subDeviceInfo; 
            }
        }

        /// <summary>
        /// Called after a failed service call; it discards the faulted channel so the next Client
        /// access builds a fresh one.
        /// </summary>
        private void Abort()
        {
            lock (syncRoot)
            {
                if (client != null)
                {
                    client.Abort();
                    client = null;
                }
            }
        }

        private String Uri
        {
            get { return dvrProxy.ConnectionMgr.Uri; }
        }

        private Binding Binding
        {
            get { return dvrProxy.ConnectionMgr.Binding; }
        }

        private UserCredentials UserCredentials
        {
            get { return dvrProxy.ConnectionMgr.UserCredentials; }
        }

        /// <summary>
        /// Only app data, audio and video are reported as supported; any other value gives false,
        /// matching the cases CreateArchiveCursor can build.
        /// </summary>
        public bool ArchiveCursorSupportsDataStreams(Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.ArchiveDataStreams dataStreams)
        {
            switch (dataStreams)
            {
                case ArchiveDataStreams.ArchiveDataStreams_AppData:
                case ArchiveDataStreams.ArchiveDataStreams_Audio:
                case ArchiveDataStreams.ArchiveDataStreams_Video:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Runs without a permission check; the AuthentifyTask it returns holds the open client for
        /// the rest of the operation.
        /// </summary>
        public IAuthentifyTask AuthentifyRange(DateTime from, DateTime to)
        {
            EndpointAddress address = new EndpointAddress(this.Uri + "/AuthentifyRange");
            AuthentifyRangeClient client = new AuthentifyRangeClient(this.Binding, address);
            client.Open();
            client.Initialize(this.UserCredentials, this.Id);
            client.AuthentifyRange(from, to);
            return new AuthentifyTask(client);
        }

        /// <summary>
        /// Tests the AppData bit of the permission flags; without it the method returns null
        /// instead of throwing.
        /// </summary>
        public IAppDataQuery CreateAppDataQuery()
        {
            if ((VideoInputInfo.UserPermissions & UserPermissions.AppData) > 0)
            {
                return new AppDataQuery(this.dvrProxy, this.Id);
            }
            return null;
        }

        /// <summary>
        /// Audio and video cursors are created unconditionally; an app data cursor needs the
        /// AppData permission, and any other stream or missing permission falls through to null.
        /// </summary>
        public IArchiveCursor CreateArchiveCursor(ArchiveDataStreams dataStreams)
        {
            switch (dataStreams)
            {
                case ArchiveDataStreams.ArchiveDataStreams_Audio:
                    return new AudioArchive(this.dvrProxy, this.Id);
                case ArchiveDataStreams.ArchiveDataStreams_Video:
                        return new VideoArchive(this.dvrProxy, this.Id);
                case ArchiveDataStreams.ArchiveDataStreams_AppData:
                    if ((VideoInputInfo.UserPermissions & UserPermissions.AppData) > 0)
                    {
                        return new AppDataArchive(this.dvrProxy, this.Id);
                    }
                    break;
            } // end of switch statement
            return null;
        }

        public IMotionQuery CreateMotionQuery()
        {
            return new MotionQuery(this.dvrProxy, this.Id);
        }

        /// <summary>
        /// Returns null when the DeleteRecordedData bit is absent. Otherwise it opens a dedicated
        /// client, starts the deletion and passes the client to DeleteTask. If Open, Initialize or
        /// the request fails, the client is aborted, and the exception is traced and rethrown.
        /// </summary>
        public ITask DeleteRange(DateTime from, DateTime to)
        {
            if ((VideoInputInfo.UserPermissions & UserPermissions.DeleteRecordedData) > 0)
            {
                EndpointAddress address = new EndpointAddress(this.Uri + "/DeleteRange");
                DeleteRangeClient client = new DeleteRangeClient(this.Binding, address);
                try
                {
                    client.Open();
                    client.Initialize(this.UserCredentials, this.Id);
                    client.DeleteRange(from, to);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e);
                    client.Abort();
                    throw e;
                }
                return new DeleteTask(client);
            }
            return null;
        }

        public IEventReader GetEventReader()
        {
            return this;
        }

        /// <summary>
        /// Reads the zone from the DVR's SystemInfo service, not from this archive's channel, and
        /// runs both transition dates through Converter.Convert before returning the zone id.
        /// </summary>
        public uint GetLastValidWin32TimeZoneInformation(
            out int bias, 
            out string standardName, 
            out Interop.DVRProxyInterfaces._SYSTEMTIME standardDate, 
            out int standardBias, 
            out string daylightName, 
            out Interop.DVRProxyInterfaces._SYSTEMTIME daylightDate, 
            out int daylightBias)
        {
            Interop.DVRProxyInterfaces._SYSTEMTIME serverStandardDate, serverDaylightDate;
            uint timeZoneId = dvrProxy.SystemInfo.GetWin32TimeZoneInformation(out bias, out standardName, out serverStandardDate, out standardBias, out daylightName, out serverDaylightDate, out daylightBias);
            standardDate = Converter.Convert(serverStandardDate);
            daylightDate = Converter.Convert(serverDaylightDate);
            return timeZoneId;
        }

        public TimelineItem[] GetTimeLineInfo(DateTime from, Granularity granularity, int itemCount)
        {
            try
            {
                // The granularity is converted to the service's form, and each returned item is
                // cast to the playback TimelineItem type; the number of items returned is whatever
                // the service sends back.
                return Array.ConvertAll(this.Client.GetTimeLineInfo(from, Converter.Convert(granularity), itemCount), item => (TimelineItem)item);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                // Drops the shared channel so the next lookup reconnects instead of reusing a
                // faulted one.
                Abort();
                throw e;
            }
        }

        public Guid Id
        {
            get { return this.subDeviceInfo.Id; }
        }

        /// <summary>
        /// Only app data access and data deletion are known; any other operation throws
        /// ArgumentOutOfRangeException rather than returning false.
        /// </summary>
        public bool IsUserAuthorizedFor(RestrictedOperation operation)
        {
            switch (operation)
            {
                case RestrictedOperation.RestrictedOperation_AccessAppData:
                    return (VideoInputInfo.UserPermissions & UserPermissions.AppData) > 0;
                case Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.RestrictedOperation.RestrictedOperation_DeleteData:
                    return (VideoInputInfo.UserPermissions & UserPermissions.DeleteRecordedData) > 0;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public string Name
        {
            get { return this.subDeviceInfo.Name; }
        }

        /// <summary>
        /// Follows the DeleteRange pattern, gated by the ProtectRecordedData bit; the protect flag
        /// is passed through unchanged, so the same call covers both protecting and unprotecting.
        /// </summary>
        public ITask ProtectRange(DateTime from, DateTime to, bool protect)
        {
            if ((VideoInputInfo.UserPermissions & UserPermissions.ProtectRecordedData) > 0)
            {
                EndpointAddress address = new EndpointAddress(this.Uri + "/ProtectRange");
                ProtectRangeClient client = new ProtectRangeClient(this.Binding, address);
                try
                {
                    client.Open();
                    client.Initialize(this.UserCredentials, this.Id);
                    client.ProtectRange(from, to, protect);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e);
                    client.Abort();
                    throw e;
                }
                return new ProtectTask(client);
            }
            return null;
        }

        public bool GetNextEvent(EventType eventType, DateTime referenceTimestamp, out DateTime resultTimestamp)
        {
            try
            {
                // The service sets resultTimestamp and decides the return value; on failure the
                // channel is aborted below and the exception rethrown.
                return this.Client.GetNextEvent(out resultTimestamp, Converter.Convert(eventType), referenceTimestamp);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                Abort();
                throw e;
            }
        }

        public bool GetPreviousEvent(EventType eventType, DateTime referenceTimestamp, out DateTime resultTimestamp)
        {
            try
            {
                // Same as GetNextEvent, but the search runs backward from referenceTimestamp.
                return this.Client.GetPreviousEvent(out resultTimestamp, Converter.Convert(eventType), referenceTimestamp);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                Abort();
                throw e;
            }
        }

        /// <summary>
        /// disposed is set before the lock is taken, so a Client call waiting on the lock throws
        /// once it gets in. The open channel goes to DisposableMgr rather than being closed here. A
        /// second Dispose finds client null and does nothing more.
        /// </summary>
        public void Dispose()
        {
            disposed = true;
            lock (syncRoot)
            {
                if (client != null)
                {
                    DisposableMgr.Instance.Add(client);
                    client = null;
                }
            }
        }
    }
}
