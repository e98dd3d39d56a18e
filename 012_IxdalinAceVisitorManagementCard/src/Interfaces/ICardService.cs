/*
 * Contract for reading cards from a named port, delivering each card through a callback.
 */
using System;
using Ixdalin.Ace.VisitorManagement.Common.Models;

namespace Ixdalin.Ace.VisitorManagement.Card.Interfaces
{
    public interface ICardService
    {
        ResultModel ReadCard(string port, Action<Model.Card> sendCardNumber);

        ResultModel Disconnect();
    }
}
