/*
 * Carries the editable settings of one device for an update request, validating the required
 * values at construction and holding a non-empty concurrency token alongside them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.Devices;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Devices.Commands;

internal sealed record UpdateDeviceCommand : IRequest<ResultModel<DeviceConfig>>
{
    public UpdateDeviceCommand(Guid mapDeviceID,
        string name,
        string description,
        string ipv4,
        string username,
        string? password,
        ushort port,
        byte[] concurrencyToken)
    {
        if (mapDeviceID == Guid.Empty)
        {
            throw new ArgumentNullException(nameof(mapDeviceID));
        }

        ArgumentException.ThrowIfNullOrWhiteSpace(name, nameof(name));
        ArgumentException.ThrowIfNullOrWhiteSpace(ipv4, nameof(ipv4));
        ArgumentException.ThrowIfNullOrWhiteSpace(username, nameof(username));

        // Null and zero-length tokens are both rejected. The accepted array is stored by
        // reference, so later changes by the caller show through this property.
        if (concurrencyToken is null || concurrencyToken.Length == 0)
        {
            throw new ArgumentNullException(nameof(concurrencyToken));
        }

        MapDeviceID = mapDeviceID;
        Name = name;
        // Description is stored without any check, and Password may be null.
        Description = description;
        IPV4 = ipv4;
        Username = username;
        Password = password;
        Port = port;
        ConcurrencyToken = concurrencyToken;
    }

    public Guid MapDeviceID { get; }

    /// <summary>
    /// The MaxLength attributes are only metadata, and the constructor never checks them. Oversized
    /// strings pass unless a validator reads the attributes.
    /// </summary>
    [MaxLength(512)]
    public string Name { get; }

    [MaxLength(512)]
    public string Description { get; }

    [MaxLength(512)]
    public string IPV4 { get; }

    public ushort Port { get; }

    [MaxLength(512)]
    public string Username { get; }

    [MaxLength(512)]
    public string? Password { get; }

    public byte[] ConcurrencyToken { get; }
}
