using System;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Models.Devices;
using MediatR;

namespace Ixdalin.VALVOZA.Application.DeviceGroups.Commands
{
    /// <summary>
    /// A command to create a <see cref="DeviceGroup"/>.
    /// </summary>
    internal sealed record CreateDeviceGroupCommand : IRequest<ResultModel<Group>>
    {
        /// <param name="name">The device group name.</param>
        /// <param name="order">The device group order.</param>
        public CreateDeviceGroupCommand(string name, int? order)
        {
            // A null, empty or whitespace-only name throws here, before any handler runs.
            ArgumentException.ThrowIfNullOrWhiteSpace(name);

            Name = name;
            // A missing order is stored as 0.
            Order = order ?? 0;
        }

        public string Name { get; }

        public int Order { get; }
    }
}
