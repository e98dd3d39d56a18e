/*
 * Optional group criteria; the handler requires a non-empty Name and an Id to both match.
 */
using System;

namespace Ixdalin.VALVOZA.Application.Devices.Queries;

public sealed record DeviceGroupFilter
{
    public Guid? Id { get; init; }

    public string Name { get; init; } = string.Empty;
}
