/*
 * Returns the current LicenseModel asynchronously, and the supplied token can cancel the call.
 */
using Ixdalin.VALVOZA.Infrastructure.Models;

namespace Ixdalin.VALVOZA.Infrastructure.Services;

public interface ILicensingService
{
    Task<LicenseModel> GetLicenseAsync(CancellationToken cancellationToken);
}
