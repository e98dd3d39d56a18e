/*
 * Optional inclusive bounds on device creation date; a null bound sets no limit.
 */
using System;

namespace Ixdalin.VALVOZA.Application.Devices.Queries;

public sealed record DeviceCreationTimeFilter
{
    public DateTime? From { get; init; }

    public DateTime? Until { get; init; }
}
