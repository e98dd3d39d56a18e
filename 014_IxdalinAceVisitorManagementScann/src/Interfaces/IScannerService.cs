/*
 * Defines a scanner contract keyed by a connection id. Connect registers three callbacks: one for
 * ScannerState changes, one for the analyzed ScanData list and one for error text. Start and
 * Disconnect take the same id, and every operation, including Availability, returns a ResultModel.
 */
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Scanner.Common;
using Ixdalin.Ace.VisitorManagement.Scanner.Enums;
using System;
using System.Collections.Generic;

namespace Ixdalin.Ace.VisitorManagement.Scanner.Interfaces
{
    public interface IScannerService
    {
        ResultModel Availability();
        ResultModel Connect(string connectionId, Action<ScannerState> onStateChanged, Action<List<ScanData>> onAnalyzeResult, Action<string> onErrorResult);
        ResultModel Start(string connectionId);
        ResultModel Disconnect(string connectionId);
    }

    /// <summary>
    /// Lets each scanner implementation be registered and resolved on its own.
    /// </summary>
    public interface IScannerService<T> : IScannerService
    {
    }
}
