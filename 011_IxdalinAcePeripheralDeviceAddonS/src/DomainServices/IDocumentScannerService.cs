/*
 * Declares a scanner service that publishes ScannerState changes as an observable stream and can
 * connect, read a document and disconnect.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Models;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.DomainServices;

public interface IDocumentScannerService
{
    public IObservable<ScannerState> StateChanges { get; }

    public Task ConnectAsync(string scannerName, CancellationToken cancellationToken);

    /// <summary>
    /// Returns the read fields from a single call, with no separate scan and analyze steps.
    /// </summary>
    public Task<List<ScanDataField>> ReadDocumentAsync(CancellationToken cancellationToken);

    public void Disconnect();
}
