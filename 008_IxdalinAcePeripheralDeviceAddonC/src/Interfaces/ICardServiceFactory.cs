/*
 * Hands out the card reader services selected for the current configuration.
 */
using System.Collections.Generic;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Services;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Interfaces;

public interface ICardServiceFactory
{
    List<ICardService> GetServices();
}
