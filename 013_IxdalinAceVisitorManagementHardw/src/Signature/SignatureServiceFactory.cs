using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Hardware.Common;
using Ixdalin.Ace.VisitorManagement.Interfaces;
using Ixdalin.Ace.VisitorManagement.Signature.Services;
using Microsoft.Extensions.Options;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Ace.VisitorManagement.Signature
{
    /// <summary>
    /// Picks the first available signature pad; the real pad is tried before the simulated one, which joins only
    /// when the DevicesMock:Signature setting is true.
    /// </summary>
    public class SignatureServiceFactory : ISignatureServiceFactory
    {
        private readonly List<ISignatureService> Services;

        public SignatureServiceFactory(ISignatureService<SignatureService> signatureService, ISignatureService<SignatureServiceMock> signatureServiceMock, IOptions<DevicesMockConfig> options)
        {
            Services = new List<ISignatureService>() { signatureService };

            if (signatureServiceMock != null && options != null && options.Value.Signature == true)
            {
                Services.Add(signatureServiceMock);
            }
        }

        public ISignatureService GetService()
        {
            return Services.FirstOrDefault(service => service.Availability().ResultCode == ResultCode.Success);
        }
    }
}
