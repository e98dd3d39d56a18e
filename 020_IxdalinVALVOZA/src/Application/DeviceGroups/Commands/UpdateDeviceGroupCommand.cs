using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Models.Devices;

namespace Ixdalin.VALVOZA.Application.DeviceGroups.Commands;

/// <summary>
///     Command for updating existing <see cref="DeviceGroup"/>.
/// </summary>
internal sealed record UpdateDeviceGroupCommand : IRequest<ResultModel<Group>>
{
    /// <summary>
    ///     Public constructor for <see cref="UpdateDeviceGroupCommand"/> class.
    /// </summary>
    /// <param name="id">The <see cref="DeviceGroup"/> identifier.</param>
    /// <param name="name">The <see cref="DeviceGroup"/> name.</param>
    /// <param name="order">The <see cref="DeviceGroup"/> order.</param>
    /// <param name="concurrencyToken">The row version that identifies the client's database state.</param>
    public UpdateDeviceGroupCommand(Guid id, string name, int? order, [DeviceGroupsValidConcurrencyToken] byte[] concurrencyToken)
    {
        // Guid.Empty is rejected so that a default identifier never reaches the repository lookup.
        if (id.Equals(Guid.Empty))
        {
            throw new ArgumentException($"{nameof(id)} cannot be empty.", nameof(id));
        }

        // Whitespace-only names count as empty. Valid names are stored exactly as given, without
        // trimming.
        ArgumentException.ThrowIfNullOrWhiteSpace(name);

        // An empty array is refused as well as null, because the handler passes this token to the
        // repository as the client's row version.
        if (concurrencyToken is null || concurrencyToken.Length == 0)
        {
            throw new ArgumentNullException(nameof(concurrencyToken));
        }

        Id = id;
        Name = name;
        // A missing order is stored as 0.
        Order = order ?? 0;
        ConcurrencyToken = concurrencyToken;
    }

    /// <summary>
    ///     Gets the <see cref="DeviceGroup"/> identifier.
    /// </summary>
    public Guid Id { get; }

    /// <summary>
    ///     Gets the <see cref="DeviceGroup"/> name.
    /// </summary>
    public string Name { get; }

    /// <summary>
    ///     Gets the <see cref="DeviceGroup"/> order.
    /// </summary>
    public int Order { get; }

    /// <summary>
    ///     Gets the row version that identifies the client's database state.
    /// </summary>
    public byte[] ConcurrencyToken { get; }
}
