using Ixdalin.Ace.PeripheralDeviceAddon.Card.AppServices;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.DomainServices;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Infrastructure;
using Microsoft.Extensions.DependencyInjection;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card;

public static class CardRegistration
{
    /// <summary>
    /// Three ICardReaderService implementations are registered, so resolving a single instance yields
    /// only the last one (AdmittoReaderService); every reader is only picked up through
    /// IEnumerable&lt;ICardReaderService&gt;.
    /// </summary>
    public static void RegisterServices(IServiceCollection services)
    {
        services.AddTransient<CardAppService>();
        services.AddTransient<ICardReaderService, OmniKeyReaderService>();
        // Readers are transient, so each service that gets resolved owns its own reader instance
        // and disposes it.
        services.AddTransient<IOmniKeyReader, OmniKeyReader>();
        services.AddTransient<ICardReaderService, Services.CardServiceMock>();
        services.AddTransient<ICardReaderService, AdmittoReaderService>();
        services.AddTransient<IAdmittoReader, AdmittoReader>();
        services.AddTransient<ISerialPortNameProvider, SerialPortNameProvider>();
    }
}
