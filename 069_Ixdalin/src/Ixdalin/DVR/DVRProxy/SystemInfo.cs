/*
 * Reports DVR system information. The version is fixed at construction, while the current UTC time
 * and Win32 time zone data are fetched from the SystemInfo service, with a new client opened and
 * closed on each call. On failure the client is aborted, and the exception is traced and rethrown.
 */
using Ixdalin.VideoSDKs;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
using System.ServiceModel;
using System;
using System.Diagnostics;

using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
    class SystemInfo : ISystemInfo
    {
        private DVRProxy dvrProxy;
        private System.Version version;

        internal SystemInfo(DVRProxy dvrProxy, System.Version version)
        {
            this.dvrProxy = dvrProxy;
            this.version = version;
        }

        /// <summary>
        /// Opens a new client for this one call; the result is returned only after Close succeeds.
        /// </summary>
        public DateTime GetCurrentUniversalTime()
        {
            SystemInfoClient client = CreateSystemInfoClient();
            DateTime result;
            try
            {
                client.Open();
                result = client.GetCurrentUniversalTime();
                client.Close();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                client.Abort();
                throw e;
            }
            return result;
        }

        /// <summary>
        /// Makes no service call; the parts come from the version given at construction, which
        /// SubDeviceMgr takes from DVRInfo on connect.
        /// </summary>
        public void GetVersionNumber(out int major, out int minor, out int build, out int revision)
        {
            major = version.Major;
            minor = version.Minor;
            build = version.Build;
            revision = version.Revision;
        }

        /// <summary>
        /// The out values are assigned only after the service call and Close succeed; the return
        /// value is the zone Id from the same reply.
        /// </summary>
        public uint GetWin32TimeZoneInformation(
            out int bias, 
            out string standardName, 
            out Interop.DVRProxyInterfaces._SYSTEMTIME standardDate, 
            out int standardBias, 
            out string daylightName, 
            out Interop.DVRProxyInterfaces._SYSTEMTIME daylightDate, 
            out int daylightBias)
        {
            SystemInfoClient client = CreateSystemInfoClient();
            Win32TimeZoneInfo info;
            try
            {
                client.Open();
                info = client.GetWin32TimeZoneInfo();
                client.Close();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                client.Abort();
                throw e;
            }
            bias = info.Bias;
            standardName = info.StandardName;
            standardDate = Convert(info.StandardDate);
            standardBias = info.StandardBias;
            daylightName = info.DaylightName;
            daylightDate = Convert(info.DaylightDate);
            daylightBias = info.DaylightBias;
            return info.Id;
        }

        /// <summary>
        /// Reads the connection manager's Uri and Binding on each call, so a new client always uses
        /// the current connection settings.
        /// </summary>
        private SystemInfoClient CreateSystemInfoClient()
        {
            EndpointAddress address = new EndpointAddress(dvrProxy.ConnectionMgr.Uri + "/SystemInfo");
            return new SystemInfoClient(dvrProxy.ConnectionMgr.Binding, address);
        }

        /// <summary>
        /// Copies all eight fields one by one into the interop SYSTEMTIME, which fully assigns the
        /// local struct before it is returned.
        /// </summary>
        private Interop.DVRProxyInterfaces._SYSTEMTIME Convert(SystemTime systemTime)
        {
            Interop.DVRProxyInterfaces._SYSTEMTIME pResult;
            pResult.wDay = systemTime.Day;
            pResult.wDayOfWeek = systemTime.DayOfWeek;
            pResult.wHour = systemTime.Hour;
            pResult.wMilliseconds = systemTime.Milliseconds;
            pResult.wMinute = systemTime.Minute;
            pResult.wMonth = systemTime.Month;
            pResult.wSecond = systemTime.Second;
            pResult.wYear = systemTime.Year;
            return pResult;
        }
    }
}
