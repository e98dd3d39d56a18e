/*
 * Carries the ID and concurrency token for a device-group delete request, and validates both when
 * it is built.
 */
using System;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.Application.DeviceGroups.Commands
{
    internal sealed record DeleteDeviceGroupCommand : IRequest<ResultModel>
    {
        public DeleteDeviceGroupCommand(Guid id, byte[] concurrencyToken)
        {
            if (id == Guid.Empty)
            {
                throw new ArgumentException("id cannot be empty", nameof(id));
            }

            // An empty token array is rejected with ArgumentNullException, exactly as a null one
            // is.
            if (concurrencyToken == null || concurrencyToken.Length == 0)
            {
                throw new ArgumentNullException(nameof(concurrencyToken));
            }

            Id = id;
            ConcurrencyToken = concurrencyToken;
        }

        public Guid Id { get; }

        public byte[] ConcurrencyToken { get; }
    }
}
