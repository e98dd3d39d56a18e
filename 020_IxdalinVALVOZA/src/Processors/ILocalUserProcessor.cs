using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Models.Persons;

namespace Ixdalin.VALVOZA.Processors
{
    /// <summary>
    /// Manages local user accounts that live on devices, keyed by a login ID per device.
    /// </summary>
    internal interface ILocalUserProcessor
    {
        /// <summary>
        /// Resets the passcode of the local user identified by the login ID on the given device to
        /// the supplied reset passcode.
        /// </summary>
        Task ResetPasscodeAsync(Device device, string loginID, string resetPasscode, CancellationToken cancellationToken);

        /// <summary>
        /// Delete Local user across Map, Panel and Device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="loginID">The login ID.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Task</returns>
        Task DeleteOnDeviceAsync(Device device, string loginID, CancellationToken cancellationToken);

        /// <summary>
        /// Creates the local user on its panel, or updates it there when the panel already has it.
        /// </summary>
        /// <param name="mapAuthorization">The map authorization.</param>
        /// <param name="user">The user.</param>
        /// <param name="loginID">The login ID.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Task</returns>
        Task CreateLocalUserAsync(MapAuthorizationModel mapAuthorization, Domain.AggregatesModel.PersonAggregate.Person user, string loginID, CancellationToken cancellationToken);
    }
}
