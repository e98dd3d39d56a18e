/*
 * Picks the scanner service a caller should use. The constructor builds an ordered list with the
 * hardware-backed service first. The mock service is added only when it is supplied and the mock
 * configuration enables the scanner. GetService then returns the first entry whose Availability
 * check succeeds, or null when none does.
 */
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Hardware.Common;
using Ixdalin.Ace.VisitorManagement.Scanner.Interfaces;
using Ixdalin.Ace.VisitorManagement.Scanner.Services;
using System.Collections.Generic;
using Microsoft.Extensions.Options;

namespace Ixdalin.Ace.VisitorManagement.Scanner
{
    public class ScannerServiceFactory : IScannerServiceFactory
    {
        private readonly List<IScannerService> Services;
        public ScannerServiceFactory(IScannerService<ScannerServiceArh> scannerServiceArh, IScannerService<ScannerServiceMock> scannerServiceMock, IOptions<DevicesMockConfig> options)
        {
            Services = new List<IScannerService>() { scannerServiceArh };

            if (scannerServiceMock != null && options != null && options.Value.Scanner == true)
            {
                Services.Add(scannerServiceMock);
            }
        }
        public IScannerService GetService()
        {
            foreach (IScannerService service in Services)
            {
                // Availability is queried on each call, so the choice reflects the devices present
                // at that moment.
                if (service.Availability().ResultCode == ResultCode.Success)
                {
                    return service;
                }
            }
            return null;
        }
    }
}
