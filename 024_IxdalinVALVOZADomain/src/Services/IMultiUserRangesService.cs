/*
 * Declares the service for multi-user ranges: reading the current ranges with a concurrency token,
 * replacing them, and testing whether a login id falls within a range.
 */
using Ixdalin.VALVOZA.Domain.Models;
using System.Collections.Immutable;

namespace Ixdalin.VALVOZA.Domain.Services
{
    public interface IMultiUserRangesService
    {
        /// <summary>
        /// The ranges come back as an ImmutableArray, so callers cannot change the returned set.
        /// </summary>
        Task<(ImmutableArray<MultiUserRange> ranges, byte[] concurrencyToken)> GetAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Returns a fresh concurrency token to be used in the next update.
        /// </summary>
        Task<(DomainResponse result, byte[] concurrencyToken)> UpdateAsync(IEnumerable<MultiUserRange> ranges, byte[] concurrencyToken, CancellationToken cancellationToken);

        /// <summary>
        /// The isMultiDeviceUser flag is passed along with the login id to every check.
        /// </summary>
        Task<bool> IsLoginInRangeAsync(string loginId, bool isMultiDeviceUser, CancellationToken cancellationToken);
    }
}
