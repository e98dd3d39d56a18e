/*
 * Picks the card readers once, at construction. The simulated reader is used alone when it and the
 * mock options are supplied and CardRead is true; otherwise CardServiceOmniKey comes first,
 * followed by the serial CardService. GetServices returns that same list instance each time, so
 * any change a caller makes to it persists.
 */
using System.Collections.Generic;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Interfaces;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Services;
using Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Common;
using Microsoft.Extensions.Options;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card;

public class CardServiceFactory : ICardServiceFactory
{
    private readonly List<ICardService> Services;

    public CardServiceFactory(
        ICardService<CardService> cardService,
        ICardService<CardServiceOmniKey> cardServiceOmniKey,
        ICardService<CardServiceMock>? cardServiceMock,
        IOptions<DevicesMockConfig>? devicesMockConfig)
    {
        Services = new List<ICardService>();

        if (cardServiceMock != null && devicesMockConfig != null && devicesMockConfig.Value.CardRead == true)
        {
            Services.Add(cardServiceMock);
        }
        else
        {
            Services.Add(cardServiceOmniKey);
            Services.Add(cardService);
        }
    }

    public List<ICardService> GetServices()
    {
        return Services;
    }
}
