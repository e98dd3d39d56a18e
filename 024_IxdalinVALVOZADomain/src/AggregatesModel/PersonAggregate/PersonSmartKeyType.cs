/*
 * Defines three smart-key kinds: PIN pad only, token only, and both, with ids 1 to 3 and
 * lowercased names. The name and id lookups throw distinct exceptions, so a bad name can be told
 * apart from a bad id.
 */
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;

public sealed class PersonSmartKeyType : Enumeration
{
    /// <summary>
    /// Names are 'pinpadonly', 'tokenonly' and 'pinpadandtoken'. PersonSmartKey requires a token
    /// for the last two.
    /// </summary>
    public static readonly PersonSmartKeyType                                    PINPadOnly = new(1, nameof(PINPadOnly).ToLowerInvariant());
    public static readonly PersonSmartKeyType                                    TokenOnly = new(2, nameof(TokenOnly).ToLowerInvariant());
    public static readonly PersonSmartKeyType                                    PINPadAndToken = new(3, nameof(PINPadAndToken).ToLowerInvariant());

    private PersonSmartKeyType() { }

    public PersonSmartKeyType(int id, string name)
        : base(id, name) { }

    public static IEnumerable<PersonSmartKeyType> List()
    {
        return new[] { PINPadOnly, TokenOnly, PINPadAndToken };
    }

    /// <summary>
    /// Null or empty names throw before the search. Matching ignores case under the current
    /// culture, so 'TokenOnly' or 'TOKENONLY' finds TokenOnly.
    /// </summary>
    public static PersonSmartKeyType FromName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new PersonSmartKeyTypeBadNameException();
        }

        PersonSmartKeyType state = (from item in List()
                                    where string.Equals(item.Name, name, StringComparison.CurrentCultureIgnoreCase)
                                    select item).SingleOrDefault();
        if (state != null)
        {
            return state;
        }

        throw new PersonSmartKeyTypeBadNameException();
    }

    /// <summary>
    /// Any id outside 1 to 3, such as 0 or 4, throws the identifier exception rather than the name
    /// exception.
    /// </summary>
    public static PersonSmartKeyType From(int id)
    {
        PersonSmartKeyType state = (from item in List()
                                    where item.Id == id
                                    select item).SingleOrDefault();
        if (state != null)
        {
            return state;
        }

        throw new PersonSmartKeyTypeBadIdentifierException();
    }
}
