/*
 * Declares what a scanner service offers: an availability check, connecting and disconnecting by
 * connection id, and starting a scan, each reporting back through a ResultModel.
 */
using System;
using System.Collections.Generic;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Common;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Enums;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Interfaces
{
    public interface IScannerService
    {
        public ResultModel Availability();

        /// <summary>
        /// Scan fields and error text only reach the caller through these callbacks, since no
        /// method here returns ScanData.
        /// </summary>
        public ResultModel Connect(string connectionId, Action<ScannerState> onStateChanged, Action<List<ScanData>> onAnalyzeResult, Action<string> onErrorResult);

        public ResultModel Disconnect(string connectionId);

        public ResultModel Start(string connectionId);
    }
}

namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Interfaces
{
    /// <summary>
    /// Lets each scanner implementation be registered and resolved on its own.
    /// </summary>
    public interface IScannerService<T> : IScannerService
    {
    }
}
