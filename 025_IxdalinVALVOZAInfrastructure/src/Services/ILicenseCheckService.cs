namespace Ixdalin.VALVOZA.Infrastructure.Services;

/// <summary>
/// Both checks take the number of entities about to be added. They report a limit breach by
/// throwing, not through a return value.
/// </summary>
public interface ILicenseCheckService
{
    /// <summary>
    /// It checks demo device license
    /// </summary>
    /// <returns>It throws an exception if the number of the restored entities would exceed the demo license limits</returns>
    Task CheckDeviceLicenseLimitsAsync(uint numInserts, CancellationToken cancellationToken);

    /// <summary>
    /// It checks demo user license
    /// </summary>
    /// <returns>It throws an exception if the number of the restored entities would exceed the demo license limits</returns>
    Task CheckUserLicenseLimitsAsync(uint numInserts, CancellationToken cancellationToken);
}
