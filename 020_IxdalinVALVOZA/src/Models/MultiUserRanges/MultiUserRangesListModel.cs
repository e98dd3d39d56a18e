/*
 * Immutable record pairing a list of multi-user ranges with a concurrency token; both stay null
 * unless set at initialization.
 */
using System.Collections.Generic;

using Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;

namespace Ixdalin.VALVOZA.Models.MultiUserRanges;

public sealed record MultiUserRangesListModel
{
    public IReadOnlyList<MultiUserRangeModel> MultiUserRanges { get; init; }
    public byte[] ConcurrencyToken { get; init; }
}
