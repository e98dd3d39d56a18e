using System;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Interfaces;

/// <summary>
/// A reader that delivers cards through a callback after ReadCard succeeds.
/// </summary>
public interface ICardService
{
    ResultModel ReadCard(Action<Model.Card> sendCardNumber);
    ResultModel Disconnect();
}

/// <summary>
/// Lets each reader implementation be registered and resolved on its own.
/// </summary>
public interface ICardService<T> : ICardService
{
}
