/*
 * Declares a parameterless MediatR request whose result maps each device group to a read-only list
 * of devices.
 */
using System.Collections.Generic;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Application.Synchronization.Queries;

internal sealed record GetAllDeviceGroupsAndDevicesQuery : IRequest<IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>>>;
