using System;
using System.Collections.Generic;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.Devices;
using MediatR;

namespace Ixdalin.VALVOZA.Application.DeviceGroups.Queries
{
    /// <summary>
    /// A command to get the <see cref="Groups"/> of a <see cref="DeviceGroup"/>.
    /// </summary>
    internal sealed record GetGroupsByDeviceGroupQuery : IRequest<ResultModel<List<Group>>>
    {
        /// <param name="deviceGroupId">The device group ID.</param>
        public GetGroupsByDeviceGroupQuery(Guid deviceGroupId)
        {
            // The empty GUID is rejected when the query is built, so the handler never searches
            // for it. This throws rather than returning a failure result.
            if (deviceGroupId.Equals(Guid.Empty))
            {
                throw new ArgumentException("deviceGroupId cannot be empty.", nameof(deviceGroupId));
            }

            DeviceGroupId = deviceGroupId;
        }

        public Guid DeviceGroupId { get; }
    }
}
