/*
 * Carries a person's card as received by the API and converts it to the business PersonCard.
 */
using System;

using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons;
using Ixdalin.Ace.CredentialManagement.Data.Models;
using PersonCard = Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons.PersonCard;

namespace Ixdalin.Ace.CredentialManagement.Dtos;

public class PersonCardDto
{
    public string CardNumber { get; set; }

    public string CodeData { get; set; }

    public string CodeData2 { get; set; }

    public string CardType { get; set; }

    public string CardVariation { get; set; }

    public int CodeLength { get; set; }

    public int CardTypeID { get; set; }

    public string? MobileInvite { get; set; }

    public DateTimeOffset UpdateDate { get; set; }

    public string MobileEmail { get; set; }

    public string ACECardID { get; set; }

    public PersonCard ToPersonCard()
    {
        // The TryParse results are ignored: when CardType or CardVariation does not match an enum
        // name, the out value is the enum's default, and that default is passed on.
        Enum.TryParse(CardType, out CardTypeE cardTypeEParseResult);
        Enum.TryParse(CardVariation, out CardVariationsE cardVariationsEParseResult);

        // CardTypeID is cast straight to CardTypeEnum, while the ACE type and variation come from
        // the parsed names.
        var personCard = new PersonCard(
            cardNumber: CardNumber,
            codeData: CodeData,
            codeData2: CodeData2,
            cardType: (BusinessLibrary.Enums.CardTypeEnum)CardTypeID,
            aceCardType: cardTypeEParseResult,
            aceCardVariation: cardVariationsEParseResult,
            codeLength: CodeLength);

        return personCard;
    }
}
