/*
 * Request for OssSo cards by code data and a list of card types.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Enums;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.OssSo.Cards
{
    public interface IOssSoCardsRequest : IRequest
    {
        /// <summary>
        /// Validation rejects a code that is null or blank, or longer than 16 characters.
        /// </summary>
        [Required]
        [StringLength(16)]
        string CodeData { get; }

        List<CardType> CardTypes { get; }
    }
}
