/*
 * Card request contract carrying a card code and type, with CodeData required and limited to 16
 * characters.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Cards
{
    using System.ComponentModel.DataAnnotations;
    using Enums;

    public interface IOssSoCardsRequest : IDomainSpecificRequest
    {
        [Required]
        [StringLength(16)]
        string CodeData { get; }

        CardType CardType { get; }
    }
}
