using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

/// <summary>
/// Marks the backup restore history as acknowledged.
/// </summary>
public sealed record MarkBackupRestoreHistoryAsAcknowledgedCommand : IRequest<ResultModel>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MarkBackupRestoreHistoryAsAcknowledgedCommand"/> record.
    /// </summary>
    /// <param name="historyId">The id of the backup restore history entry.</param>
    /// <param name="concurrencyToken">The concurrency token of the backup restore history entry.</param>
    public MarkBackupRestoreHistoryAsAcknowledgedCommand(Guid historyId, byte[] concurrencyToken)
    {
        // Guid.Empty counts as a missing id and is reported with ArgumentNullException, the same
        // type a null argument would raise.
        if (historyId.Equals(Guid.Empty))
        {
            throw new ArgumentNullException(nameof(historyId));
        }

        // The pattern fails for both a null array and a zero-length one, so an empty token is
        // rejected here.
        if (concurrencyToken is not { Length: not 0 })
        {
            throw new ArgumentNullException(nameof(concurrencyToken));
        }

        HistoryId = historyId;
        // The caller's array is kept by reference, not copied.
        ConcurrencyToken = concurrencyToken;
    }

    /// <summary>
    /// Gets the id of the backup restore history entry.
    /// </summary>
    public Guid HistoryId { get; }

    /// <summary>
    /// Gets the concurrency token of the backup restore history entry.
    /// </summary>
    public byte[] ConcurrencyToken { get; }
}
