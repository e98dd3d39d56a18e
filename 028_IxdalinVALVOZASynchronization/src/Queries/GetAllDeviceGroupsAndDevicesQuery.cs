/*
 * Declares a MediatR request with no members, whose response maps each device group to a read-only
 * list of devices.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using MediatR;

namespace Ixdalin.VALVOZA.Synchronization.Queries;

[EmptyMediatorRequest]
internal sealed record GetAllDeviceGroupsAndDevicesQuery : IRequest<IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>>>;
