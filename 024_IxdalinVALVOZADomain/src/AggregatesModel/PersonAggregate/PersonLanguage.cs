/*
 * Lists the fourteen languages a person can have, each with a numeric id from 1 to 14 and a
 * lowercase two-letter name. FromName and From resolve stored names or ids back to these shared
 * instances. Each lookup throws its own exception when nothing matches, so a bad name can be told
 * apart from a bad id. Default is a separate instance that is kept outside List().
 */
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;

public sealed class PersonLanguage : Enumeration
{
    /// <summary>
    /// Names come from lowercasing the field name, so EN is 'en' and CZ is 'cz'. Ids and names must
    /// stay unique, because both lookups use SingleOrDefault.
    /// </summary>
    public static readonly PersonLanguage                                    EN = new(1,  nameof(EN).ToLowerInvariant());
    public static readonly PersonLanguage                                    DE = new(2,  nameof(DE).ToLowerInvariant());
    public static readonly PersonLanguage                                    FR = new(3,  nameof(FR).ToLowerInvariant());
    public static readonly PersonLanguage                                    NL = new(4,  nameof(NL).ToLowerInvariant());
    public static readonly PersonLanguage                                    HU = new(5,  nameof(HU).ToLowerInvariant());
    public static readonly PersonLanguage                                    PL = new(6,  nameof(PL).ToLowerInvariant());
    public static readonly PersonLanguage                                    IT = new(7,  nameof(IT).ToLowerInvariant());
    public static readonly PersonLanguage                                    RU = new(8,  nameof(RU).ToLowerInvariant());
    public static readonly PersonLanguage                                    ES = new(9,  nameof(ES).ToLowerInvariant());
    public static readonly PersonLanguage                                    CZ = new(10, nameof(CZ).ToLowerInvariant());
    public static readonly PersonLanguage                                    PT = new(11, nameof(PT).ToLowerInvariant());
    public static readonly PersonLanguage                                    LV = new(12, nameof(LV).ToLowerInvariant());
    public static readonly PersonLanguage                                    RO = new(13, nameof(RO).ToLowerInvariant());
    public static readonly PersonLanguage                                    LT = new(14, nameof(LT).ToLowerInvariant());
    /// <summary>
    /// Default carries EN's id 1 and name 'en' but is a separate instance and is absent from
    /// List(). As a result, From(1) and FromName('en') return EN, not Default.
    /// </summary>
    public static readonly PersonLanguage                                    Default = new(1, nameof(EN).ToLowerInvariant());

    private PersonLanguage() { }

    public PersonLanguage(int id, string name)
        : base(id, name) { }

    /// <summary>
    /// Builds a fresh array on each call, in id order, so a caller changing the returned array does
    /// not affect later lookups.
    /// </summary>
    public static IEnumerable<PersonLanguage> List()
    {
        return new[] { EN, DE, FR, NL, HU, PL, IT, RU, ES, CZ, PT, LV, RO, LT};
    }

    /// <summary>
    /// Rejects null or empty input up front with the same exception used for an unknown name.
    /// Otherwise it matches ignoring case, so 'DE' or 'De' yields DE.
    /// </summary>
    public static PersonLanguage FromName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new PersonLanguageBadNameException();
        }

        PersonLanguage state = (from item in List()
                                where string.Equals(item.Name, name, StringComparison.CurrentCultureIgnoreCase)
                                select item).SingleOrDefault();
        if (state != null)
        {
            return state;
        }

        throw new PersonLanguageBadNameException();
    }

    /// <summary>
    /// Resolves ids 1 to 14; any other id, such as 0 or 15, throws the identifier exception rather
    /// than the name exception.
    /// </summary>
    public static PersonLanguage From(int id)
    {
        PersonLanguage state = (from item in List()
                                where item.Id == id
                                select item).SingleOrDefault();
        if (state != null)
        {
            return state;
        }

        throw new PersonLanguageBadIdentifierException();
    }
}
