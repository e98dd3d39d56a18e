/*
 * Builds the client's DeviceOptions from a domain Device by copying its IPv4 address, port,
 * credentials, thumbprint and id, plus a timeout the caller supplies.
 */
using Ixdalin.VALVOZA.MAP5000.Client.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using System;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Extensions;

internal static class DeviceExtensions
{
    public static DeviceOptions AsDeviceOptions(this Device device, TimeSpan timeout)
    {
        // A null device is rejected here, before NetworkAddress is read.
        if (device is null)
        {
            throw new ArgumentNullException(nameof(device));
        }

        return new DeviceOptions(device.NetworkAddress.IPV4, device.NetworkAddress.Port,
            device.Username, device.Password, device.Thumbprint, timeout, device.Id);
    }
}
