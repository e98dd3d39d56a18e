/*
 * Keeps an ordered list of scanner services and hands out the first one that reports itself
 * available. The hardware service is always first. The mock is appended only when the mock config
 * enables the scanner, so it acts as a fallback.
 */
using System.Collections.Generic;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Enums;
using Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Common;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Interfaces;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Services;
using Microsoft.Extensions.Options;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner;

public class ScannerServiceFactory : IScannerServiceFactory
{
    private readonly List<IScannerService> Services;

    public ScannerServiceFactory(IScannerService<ScannerServiceArh> scannerServiceArh,
        IScannerService<ScannerServiceMock> scannerServiceMock,
        IOptions<DevicesMockConfig> options)
    {
        Services = new List<IScannerService>{scannerServiceArh};
        if (scannerServiceMock != null && options != null &&
            options.Value.Scanner == true)
        {
            Services.Add(scannerServiceMock);
        }
    }

    public IScannerService GetService()
    {
        foreach (var service in Services)
        {
            if (service.Availability().ResultCode == ResultCode.Success)
            {
                return service;
            }
        }

        // Reached when no service reports Success, including when the mock is not registered and
        // the hardware lists no device.
        return null;
    }
}
