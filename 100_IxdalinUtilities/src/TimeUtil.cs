/*
 * Manages the Windows clock, time zone and time-server settings by running the tzutil and w32tm
 * command-line tools, calling kernel time functions and reading the W32Time registry parameters.
 * The time zone and time server setters validate their inputs first, because ids and host names
 * are inserted into command-line arguments. Each tool's exit code becomes the method's bool
 * result. The time zone list is read once from tzutil and kept in a static field, and after a time
 * zone change the .NET cache is cleared so TimeZoneInfo.Local reflects it. The conversion methods
 * map between DateTime and a 64-bit count built from a FILETIME's two 32-bit halves.
 */
using Ixdalin.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Helper class for interacting with time on the given machine.
    /// </summary>
    public static class TimeUtil
    {
        /// <summary>
        /// Read through Registry.GetValue, which takes the full path including the hive name.
        /// </summary>
        private const string TimeServerRegistryKey = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\services\W32Time\Parameters";
        private const string TimeServerRegistryParameter = "NtpServer";
        private const string DefaultTimeServer = "time.windows.com";

        private const string W32TmUtilityApp = "w32tm";
        /// <summary>
        /// Fallback template: {0} is the space-separated peer list and {1} the sync flag. The whole
        /// argument is wrapped in quotes, with the list inside doubled quotes. It is used only when
        /// the unquoted form fails.
        /// </summary>
        private const string W32TmUpdateManualPeerListCommandArgsWithQuotes = "\"/config /update /syncfromflags:{1} /manualpeerlist:\"\"{0}\"\"\"";
        /// <summary>
        /// First template tried by SetTimerServers. {0} is the peer list and {1} the sync flag.
        /// </summary>
        private const string W32TmUpdateManualPeerListCommandArgs = "/config /update /manualpeerlist:\"{0}\" /syncfromflags:{1}";
        private const string TzutilUtilityApp = "tzutil";
        private const string TzutilGetTimeZonesCommandArgs = "/l";
        private const string TzutilGetTimeZoneCommandArgs = "/g";
        private const string TzutilSetTimeZoneCommandArgs = "/s \"{0}\"";
        /// <summary>
        /// Appends _dstoff after the quoted id, e.g. /s "W. Europe Standard Time"_dstoff, which
        /// turns off daylight saving adjustments.
        /// </summary>
        private const string TzutilSetTimeZoneDstoffCommandArgs = "/s \"{0}\"_dstoff";

        /// <summary>
        /// tzutil output is split into lines on CRLF, and empty lines are dropped.
        /// </summary>
        private const string StringSeparator = "\r\n";
        /// <summary>
        /// Each server gets this suffix before the peers are joined with spaces.
        /// </summary>
        private const string W32TmUpdatePeerItem = "{0},0x8";
        private const string W32TmSynchronizeCommandArgs = "/resync";

        /// <summary>
        /// Only All is used. Its name is upper-cased to ALL for the /syncfromflags argument.
        /// </summary>
        private enum SyncFromFlags
        {
            Manual,
            Domhier,
            No,
            All,
        }

        /// <summary>
        /// Filled by the first successful GetSystemTimeZones call and never cleared afterwards. A
        /// failed call leaves it null, so the next call runs tzutil again.
        /// </summary>
        private static TimeZoneInfo[] timeZones;

        public static TimeZoneInfo[] GetSystemTimeZones()
        {
            if (timeZones != null)
            {
                return timeZones;
            }

            ProcessStartInfo startInfo = new ProcessStartInfo(TzutilUtilityApp, TzutilGetTimeZonesCommandArgs)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };

            // Standard output is read to the end before WaitForExit, so the child process cannot
            // block on a full output pipe.
            Process process = Process.Start(startInfo);
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            if (process.ExitCode != 0)
            {
                // A nonzero exit returns null rather than an empty array, and nothing is cached.
                return null;
            }

            string[] stringList = output.Split(new[] { StringSeparator }, StringSplitOptions.RemoveEmptyEntries);
            // There are two lines per zone, so integer division ignores an odd trailing line; for
            // example, 5 lines give 2 zones.
            TimeZoneInfo[] result = new TimeZoneInfo[stringList.Length / 2];

            // Each time zone is provided on two lines: the display name followed by the
            // time zone id. Thus every second line holds the id of a time zone.

            for (int i = 0; i < result.Length; ++i)
            {
                result[i] = TimeZoneInfo.FindSystemTimeZoneById(stringList[i * 2 + 1]);
            }

            timeZones = result;
            return result;
        }

        public static TimeZoneInfo GetCurrentSystemTimeZone()
        {
            // .NET caches the local time, according to MSDN documentation we clear the cache for
            // each callback to get the Windows system setting.
            TimeZoneInfo.ClearCachedData();
            return TimeZoneInfo.Local;
        }

        public static bool SetSystemTimeZone(string timeZoneId, bool disableDaylightSavingTimeAdjustments)
        {
            // Throws ArgumentNullException or ArgumentException before any process starts. The id
            // that is passed on contains no double quote, so it cannot end the quoted argument
            // early.
            timeZoneId = GetValidatedTimeZoneId(timeZoneId);
            string commandArgs = string.Format(
                disableDaylightSavingTimeAdjustments
                ? TzutilSetTimeZoneDstoffCommandArgs
                : TzutilSetTimeZoneCommandArgs,
                timeZoneId);

            ProcessStartInfo startInfo = new ProcessStartInfo(TzutilUtilityApp, commandArgs)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };

            Process process = Process.Start(startInfo);
            process.WaitForExit();

            if (process.ExitCode == 0)
            {
                // .NET caches the local time, we need to clear the cache to get the updated value.
                TimeZoneInfo.ClearCachedData();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The fields of udt are copied as they are and its Kind is not checked, so the caller must
        /// pass a UTC value. The method returns false when the kernel call returns zero.
        /// </summary>
        public static bool SetSystemTimeUtc(DateTime udt)
        {
            // DayOfWeek counts from Sunday as 0, the same numbering that SYSTEMTIME uses, so a
            // plain cast is enough.
            SYSTEMTIME st = new SYSTEMTIME()
            {
                wYear = (short)udt.Year,
                wMonth = (short)udt.Month,
                wDayOfWeek = (short)udt.DayOfWeek,
                wDay = (short)udt.Day,
                wHour = (short)udt.Hour,
                wMinute = (short)udt.Minute,
                wSecond = (short)udt.Second,
                wMilliseconds = (short)udt.Millisecond
            };

            int result = Kernel.SetSystemTime(ref st);
            return result != 0;
        }

        /// <summary>
        /// Retrieve the NTP (Network time protocol) servers from the
        /// registry.
        ///
        /// @note The servers are expected to be separated by spaces. A
        /// modifier indicating special properties, like ",0x1" etc...,
        /// is removed from each entry.
        /// </summary>
        /// <returns>The configured time servers, or the default time server if none is specified.</returns>
        public static string[] GetTimeServers()
        {
            // A missing value name yields DefaultTimeServer, and a missing key yields null. A null
            // or non-string value fails the as-cast below, and both cases return the default
            // server.
            object valueObject = Microsoft.Win32.Registry.GetValue(
                TimeServerRegistryKey,
                TimeServerRegistryParameter,
                DefaultTimeServer);

            string value = valueObject as string;
            if (value == null)
            {
                return new string[] { DefaultTimeServer };
            }

            // Example: "ntp1,0x9 ntp2" splits on spaces into two entries, and each entry keeps the
            // part before its first comma, giving ntp1 and ntp2. Repeated spaces produce empty
            // entries, which are skipped.
            string[] raw = value.Split(new[] { ' ' });
            List<string> result = new List<string>();

            foreach (string rawEntry in raw)
            {
                string entry = rawEntry.Split(new[] { ',' })[0];
                if (!string.IsNullOrEmpty(entry))
                {
                    result.Add(entry);
                }
            }

            // An empty or all-space registry value gives an empty array, not the default server.
            return result.ToArray();
        }

        public static bool SetTimerServers(IEnumerable<string> timeServers)
        {
            // Tries the unquoted argument form first and retries with the quoted form only if
            // w32tm exits with a nonzero code.
            bool result = SetTimerServers(timeServers, W32TmUpdateManualPeerListCommandArgs);

            if (!result)
            {
                result = SetTimerServers(timeServers, W32TmUpdateManualPeerListCommandArgsWithQuotes);
            }

            return result;
        }

        private static bool SetTimerServers(IEnumerable<string> timeServers, string argumentTemplate)
        {
            // Every server is validated while the array is built, so one invalid name throws
            // before w32tm starts. That exception reaches the public caller without the quoted
            // retry.
            var servers = (from server in timeServers
                           select GetValidatedTimeServer(server)
                           into server
                           select string.Format(W32TmUpdatePeerItem, server)).ToArray();
            string timeServerList = string.Join(" ", servers);

            // Example: servers a and b with the unquoted template give /config /update
            // /manualpeerlist:"a,0x8 b,0x8" /syncfromflags:ALL.
            string arguments = string.Format(argumentTemplate, timeServerList, SyncFromFlags.All.ToString().ToUpper());
            ProcessStartInfo startInfo = new ProcessStartInfo(W32TmUtilityApp, arguments)
            {
                UseShellExecute = false,
            };

            Process process = Process.Start(startInfo);
            process.WaitForExit();
            // Only the exit code is checked, and the tool's output is not captured.
            return process.ExitCode == 0;
        }

        /// <summary>
        /// Reads the time from the time servers and sets the current time.
        /// </summary>
        /// <returns>True, if the operation was successful.</returns>
        public static bool SynchronizeSystemTimeWithTimeServers()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(W32TmUtilityApp, W32TmSynchronizeCommandArgs)
            {
                UseShellExecute = false,
            };

            Process process = Process.Start(startInfo);
            process.WaitForExit();
            // The result is true only when w32tm exits with code 0.
            return process.ExitCode == 0;
        }

        /// <summary>
        /// Converts a UTC DateTime to Pelvabex time.
        /// </summary>
        public static long GetPelvabexTime(DateTime timeUtc)
        {
            // Only whole milliseconds are copied, so any finer ticks in timeUtc are dropped from
            // the result.
            SYSTEMTIME systemTime = DateTimeToSystemtime(timeUtc);
            FILETIME fileTime = new FILETIME();
            Kernel.SystemTimeToFileTime(ref systemTime, ref fileTime);
            // The two 32-bit halves are combined into the FILETIME count of 100 ns intervals since
            // 1601 UTC.
            ULARGE_INTEGER largeInt = new ULARGE_INTEGER();
            largeInt.hl.LowPart = fileTime.dwLowDateTime;
            largeInt.hl.HighPart = fileTime.dwHighDateTime;
            return largeInt.QuadPart;
        }

        public static ulong ToPelvaBexTime(this DateTime timeUtc)
        {
            // Unlike GetPelvabexTime, this keeps full tick precision. ToFileTimeUtc converts
            // Local-kind values to UTC first and throws for dates before 1601.
            return (ulong)timeUtc.ToFileTimeUtc();
        }

        private static SYSTEMTIME DateTimeToSystemtime(DateTime timeUtc)
        {
            // wDayOfWeek is left at 0; only the date and time fields are set.
            SYSTEMTIME systemTime = new SYSTEMTIME()
            {
                wMilliseconds = (short)timeUtc.Millisecond,
                wSecond = (short)timeUtc.Second,
                wMinute = (short)timeUtc.Minute,
                wHour = (short)timeUtc.Hour,
                wDay = (short)timeUtc.Day,
                wMonth = (short)timeUtc.Month,
                wYear = (short)timeUtc.Year
            };

            return systemTime;
        }

        /// <summary>
        /// Converts Pelvabex time to a DateTime in UTC.
        /// </summary>
        public static DateTime GetDateTime(long pelvabexTime)
        {
            ULARGE_INTEGER largeInt = new ULARGE_INTEGER();
            // The 64-bit value is split into FILETIME's low and high halves, the reverse of
            // GetPelvabexTime.
            largeInt.QuadPart = pelvabexTime;
            FILETIME fileTime = new FILETIME();
            fileTime.dwLowDateTime = largeInt.hl.LowPart;
            fileTime.dwHighDateTime = largeInt.hl.HighPart;
            SYSTEMTIME systemTime = new SYSTEMTIME();
            Kernel.FileTimeToSystemTime(ref fileTime, ref systemTime);
            // The new DateTime has Kind Unspecified although its value is UTC. Milliseconds are
            // kept, but finer ticks are not.
            return new DateTime(systemTime.wYear, systemTime.wMonth, systemTime.wDay, systemTime.wHour, systemTime.wMinute, systemTime.wSecond, systemTime.wMilliseconds);
        }

        internal static string GetValidatedTimeZoneId(string timeZoneId)
        {
            if (timeZoneId == null)
            {
                throw new ArgumentNullException(nameof(timeZoneId));
            }

            // A double quote would close the quoted tzutil argument, so any id that contains one
            // is rejected before the lookup.
            if (timeZoneId.Contains('"'))
            {
                throw CreateInvalidTimeZoneIdException(timeZoneId, null);
            }

            try
            {
                var timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
                // Returns the id exactly as the system's TimeZoneInfo reports it, not the caller's
                // input.
                return timeZoneInfo.Id;
            }
            catch (Exception ex)
            {
                // Any lookup failure, such as TimeZoneNotFoundException, is wrapped in an
                // ArgumentException that keeps the original as its inner exception.
                throw CreateInvalidTimeZoneIdException(timeZoneId, ex);
            }
        }

        internal static string GetValidatedTimeServer(string timeServer)
        {
            if (timeServer == null)
            {
                throw new ArgumentNullException(nameof(timeServer));
            }

            // CheckHostName accepts DNS names and IPv4 or IPv6 addresses. Empty strings and names
            // with spaces or quotes return Unknown, so each accepted entry stays a single w32tm
            // argument token.
            if (Uri.CheckHostName(timeServer) == UriHostNameType.Unknown)
            {
                throw new ArgumentException("Invalid time server: " + timeServer, nameof(timeServer));
            }

            return timeServer;
        }

        private static ArgumentException CreateInvalidTimeZoneIdException(string timeZoneId, Exception innerException = null)
        {
            return new ArgumentException("Invalid timezone id: " + timeZoneId, nameof(timeZoneId), innerException);
        }
    }
}
