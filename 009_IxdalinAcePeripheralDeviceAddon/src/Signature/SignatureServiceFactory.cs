using Ixdalin.Ace.PeripheralDeviceAddon.Common.Enums;
using Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Common;
using Ixdalin.Ace.PeripheralDeviceAddon.Signature.Interfaces;
using Ixdalin.Ace.PeripheralDeviceAddon.Signature.Services;
using Microsoft.Extensions.Options;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Signature;

/// <summary>
/// Picks the first available signature pad; the real pad is tried before the simulated one, which joins only when
/// the DevicesMock:Signature setting is true.
/// </summary>
public class SignatureServiceFactory : ISignatureServiceFactory
{
    private readonly List<ISignatureService> _services;

    public SignatureServiceFactory(
        ISignatureService<SignatureService> signatureService,
        ISignatureService<SignatureServiceMock>? signatureServiceMock,
        IOptions<DevicesMockConfig>? devicesMockConfig)
    {
        _services = new List<ISignatureService> { signatureService };

        if (signatureServiceMock != null && devicesMockConfig?.Value.Signature == true)
        {
            _services.Add(signatureServiceMock);
        }
    }

    public ISignatureService? GetService() =>
        _services.FirstOrDefault(service => service.Availability().ResultCode == ResultCode.Success);
}
