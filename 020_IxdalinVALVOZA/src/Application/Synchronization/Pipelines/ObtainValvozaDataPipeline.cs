/*
 * Gathers the data a synchronization run works from. Two mediator queries load the device groups
 * with their devices and the persons with their device assignments, and both results are combined
 * into one SynchronizationValvozaData. The base pipeline logs and times the whole fetch.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Application.Synchronization.Queries;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Synchronization.Pipelines;

internal sealed class ObtainValvozaDataPipeline : PipelineBase<SynchronizationContext, SynchronizationValvozaData>, IObtainValvozaDataPipeline
{
    private readonly IMediator _mediator;

    public ObtainValvozaDataPipeline(ILogger<ObtainValvozaDataPipeline> logger, IMediator mediator) : base(logger)
    {
        _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
    }

    protected override async Task<SynchronizationValvozaData> ProcessStepsAsync(SynchronizationContext context, CancellationToken cancellationToken)
    {
        // This query is awaited before the person query starts, so the two queries never run at
        // the same time.
        IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> deviceGroupsAndDevices = await _mediator.Send(new GetAllDeviceGroupsAndDevicesQuery(), cancellationToken);

        // Only this query receives the context, from which its handler reads the page size for
        // loading persons.
        IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>> allPersons = await _mediator.Send(new GetAllPersonsAndDeviceAssignmentsQuery(context), cancellationToken);
        return new SynchronizationValvozaData(allPersons, deviceGroupsAndDevices);
    }
}
