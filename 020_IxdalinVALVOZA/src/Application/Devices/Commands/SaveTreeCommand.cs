/*
 * Requests that a device tree layout be stored, holding the top-level groups and devices to
 * position.
 */
using System.Diagnostics.CodeAnalysis;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.Devices;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Devices.Commands;

[SuppressMessage("ReSharper", "ConvertToPrimaryConstructor")]
public sealed record SaveTreeCommand : IRequest<ResultModel>
{
    private readonly List<Group> _groups;
    private readonly List<DeviceConfig> _devices;

    /// <summary>
    /// Null arguments become empty lists, so neither property returns null.
    /// </summary>
    public SaveTreeCommand(List<Group>? groups, List<DeviceConfig>? devices)
    {
        _groups = groups ?? [];
        _devices = devices ?? [];
    }

    public List<Group> Groups => _groups;

    public List<DeviceConfig> Devices => _devices;
}
