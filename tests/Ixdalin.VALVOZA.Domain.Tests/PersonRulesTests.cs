using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Xunit;

namespace Ixdalin.VALVOZA.Domain.Tests;

public sealed class PersonRulesTests
{
    [Fact]
    public void PersonChecksItsAmsIdAndPhoneNumber()
    {
        Assert.Throws<PersonBadAceIdentifierException>(() => NewPerson(acePersonId: "too-short"));
        Assert.Throws<PersonBadPhoneNumberException>(() => NewPerson(phoneNumber: "call me"));

        var person = NewPerson(phoneNumber: "+351 (21) 123-4567");
        person.AssociateWithAcePerson("AMS0000000000001");
        Assert.Throws<PersonAlreadyAssociatedToAmsPersonException>(() => person.AssociateWithAcePerson("AMS0000000000002"));
    }

    [Fact]
    public void AccessAndPasscodeCanBeReplacedButNotCleared()
    {
        var person = NewPerson();
        person.UpdateAccess(Access("010"));
        person.UpdatePasscode(new PersonPasscode("123456", "hash-of-previous"));

        Assert.Throws<PersonLoginCannotBeChangedException>(() => person.UpdateAccess(Access("011")));
        Assert.Throws<PersonAccessCannotBeRevertedException>(() => person.UpdateAccess(null));
        Assert.Throws<PersonPasscodeCannotBeRevertedException>(() => person.UpdatePasscode(null));
    }

    [Fact]
    public void NamesAreShortAndWithoutAsterisk()
    {
        Assert.Equal(PersonName.DefaultFirstName, new PersonName("Smith").FirstName);
        Assert.Throws<PersonNameFirstnameTooLongException>(() => new PersonName(new string('a', 33), "Smith"));
        Assert.Throws<PersonNameLastnameInvalidCharException>(() => new PersonName("Ann", "Sm*th"));
        Assert.Throws<PersonNameBadLastnameException>(() => new PersonName("Ann", " "));
        Assert.Equal(new PersonName("Ann", "Smith"), new PersonName("Ann", "Smith"));
    }

    [Fact]
    public void PasscodeHasSixDigitsAndAHashedPredecessor()
    {
        Assert.Throws<PersonPasscodeBadPasscodeException>(() => new PersonPasscode("12345", "hash"));
        Assert.Throws<PersonPasscodeIllegalHashException>(() => new PersonPasscode("123456", "654321"));
    }

    [Fact]
    public void TemporaryAccessNeedsAnEndAndStandardAccessHasNone()
    {
        Assert.Throws<PersonAccessRequiresAnEndDateException>(
            () => new PersonAccess(DateTime.UtcNow, null, true, false, false, "010", PersonAccessType.UserTemporary));
        Assert.Throws<PersonAccessDoesNotAcceptAnEndDateException>(
            () => new PersonAccess(DateTime.UtcNow, DateTime.UtcNow.AddDays(1), true, false, false, "010", PersonAccessType.InstallerStandard));
        Assert.Throws<PersonAccessBadLoginException>(() => Access("10"));
        Assert.Equal(PersonAccessType.UserTemporary, PersonAccessType.FromName("UserTemporary"));
        Assert.Throws<PersonAccessTypeBadNameException>(() => PersonAccessType.FromName("visitor"));
    }

    private static PersonAccess Access(string loginId) => new(DateTime.UtcNow, null, true, false, false, loginId, PersonAccessType.UserStandard);

    private static Person NewPerson(string acePersonId = null, string phoneNumber = null)
        => new(false, phoneNumber, acePersonId, new PersonName("Smith"), null, null, null, PersonLanguage.EN, []);
}
