/*
 * Same shape as SynchronizeLocalUsersCommand; MediatR routes by request type, so this separate
 * record reaches its own handler.
 */
using System;
using Ixdalin.VALVOZA.Models.Synchronization;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands
{
    internal sealed record SynchronizeMultiDeviceUserDataCommand : IRequest<SynchronizationMediatorResponse>
    {
        public SynchronizeMultiDeviceUserDataCommand(SynchronizationData synchronizationData)
        {
            SynchronizationData = synchronizationData
                ?? throw new ArgumentNullException(nameof(synchronizationData));
        }

        /// <summary>
        /// Set only by the constructor, which rejects null; record equality compares this value.
        /// </summary>
        public SynchronizationData SynchronizationData { get; }
    }
}
