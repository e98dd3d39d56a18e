using System;

using Ixdalin.VALVOZA.Models.Synchronization;

using MediatR;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands
{
    /// <summary>
    /// Synchronizes the Multi-Device user ranges.
    /// </summary>
    internal sealed record SynchronizeMultiDeviceUserRangesCommand : IRequest<SynchronizationMediatorResponse>
    {
        /// <summary>
        /// The synchronization data.
        /// </summary>
        private readonly SynchronizationData synchronizationData;

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizeMultiDeviceUserRangesCommand"/> class.
        /// </summary>
        /// <param name="synchronizationData">The synchronization data to set.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="synchronizationData"/> is null.
        /// </exception>
        public SynchronizeMultiDeviceUserRangesCommand(SynchronizationData synchronizationData)
        {
            // Null is rejected here, so the property never returns null. Record equality compares
            // this field, so two commands are equal exactly when their synchronization data
            // compare equal.
            this.synchronizationData = synchronizationData ?? throw new ArgumentNullException(nameof(synchronizationData));
        }

        /// <summary>
        /// The record's generated ToString lists only public properties, so this property is what
        /// puts the data into the text form.
        /// </summary>
        public SynchronizationData SynchronizationData => synchronizationData;
    }
}
