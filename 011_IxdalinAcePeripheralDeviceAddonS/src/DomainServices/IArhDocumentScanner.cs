/*
 * Declares a disposable scanner contract with three cancellable async steps: connecting by name,
 * scanning and analyzing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.DomainServices;

public interface IArhDocumentScanner : IDisposable
{
    public Task ConnectAsync(string scannerName, CancellationToken cancellationToken);

    public Task ScanAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Only this step returns data: the fields that were read, as ScanDataField items.
    /// </summary>
    public Task<List<ScanDataField>> AnalyzeAsync(CancellationToken cancellationToken);
}
