/*
 * Holds the multi-user ranges to update and the concurrency token the caller last received, as a
 * MediatR command answered with the updated list.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;
using Ixdalin.VALVOZA.Models.MultiUserRanges;
using MediatR;

namespace Ixdalin.VALVOZA.Application.MultiUserRanges.Commands;

public sealed record UpdateMultiUserRangesCommand : IRequest<ResultModel<MultiUserRangesListModel>>
{
    private readonly IReadOnlyList<MultiUserRangeModel> multiUserRanges;
    private readonly byte[] concurrencyToken;

    /// <summary>
    /// Creates a command object to update multi-user ranges.
    /// </summary>
    /// <param name="multiUserRanges">List of user ranges to be updated</param>
    /// <param name="concurrencyToken">concurrency token</param>
    public UpdateMultiUserRangesCommand(IEnumerable<MultiUserRangeModel> multiUserRanges, byte[] concurrencyToken)
    {
        // Only the range list is null-checked; the token is stored exactly as passed.
        if (multiUserRanges == null)
        {
            throw new ArgumentNullException(nameof(multiUserRanges));
        }

        // ToList enumerates the input once into a new list, so later changes to the caller's
        // collection, or a lazy sequence, do not change what the command holds.
        this.multiUserRanges = multiUserRanges.ToList();
        this.concurrencyToken = concurrencyToken;
    }

    public IReadOnlyList<MultiUserRangeModel> MultiUserRanges => multiUserRanges;

    public byte[] ConcurrencyToken => concurrencyToken;
}
