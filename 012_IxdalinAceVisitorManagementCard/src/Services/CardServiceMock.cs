/*
 * Stands in for the reader by handing the callback a card built from a random number from 1 to 9,
 * before ReadCard returns and without using the port.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Ixdalin.Ace.VisitorManagement.Card.Interfaces;
using Ixdalin.Ace.VisitorManagement.Common.Models;

namespace Ixdalin.Ace.VisitorManagement.Card.Services
{
    [ExcludeFromCodeCoverage]
    public class CardServiceMock : ICardService
    {
        public ResultModel Disconnect()
        {
            return ResultModel.SuccessResult();
        }

        public ResultModel ReadCard(string port, Action<Model.Card> sendCardNumber)
        {
            var cardNumber = new Random(DateTime.Now.Millisecond).Next(1, 10);

            var badge0 =  string.Format("{0:000000000000}", cardNumber);
            // For 7 this gives "000000000007" as the number and "0000000100000007" as CodeData,
            // with CodeData2 left null.
            var newHexLf = string.Format("{0:X8}{1:X8}", 1, cardNumber);
            if (sendCardNumber != null) sendCardNumber(new Model.Card(badge0, newHexLf, null));

            return ResultModel.SuccessResult();
        }
    }
}
