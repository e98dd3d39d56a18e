/*
 * Describes a person's smart key as a profile, a key type and an optional factory token. The
 * constructor demands a type and a profile, then requires an eight-character hexadecimal token
 * only for the key types that use one. For the equality components, the profile is reduced to its
 * Id, and the token is added only when present.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Domain.Attributes;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.SeedWork;
using System.Text.RegularExpressions;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;

public sealed class PersonSmartKey : ValueObject
{
    private static readonly Regex _tokenRegex = new("^([0-9A-Fa-f]{8})$", RegexOptions.Compiled, TimeSpan.FromSeconds(2));

    private PersonSmartKey() { }

    /// <summary>
    /// smartKeyType is null-checked before profile, so when both are null the type exception is the
    /// one thrown.
    /// </summary>
    public PersonSmartKey(SmartKeyProfile profile, PersonSmartKeyType smartKeyType, string token)
    {
        SmartKeyType = smartKeyType ?? throw new PersonSmartKeyBadSmartKeyTypeException("Smart-key type cannot be null.");
        Profile      = profile ?? throw new PersonSmartKeyRequiresSmartKeyProfileException("Smart-key profile cannot be null.");

        // For TokenOnly and PINPadAndToken the token must be present. The next block then checks
        // its format: '0A1b2C3d' passes, while '0A1b2C3' and '0A1b2C3g' fail.
        if (smartKeyType.Equals(PersonSmartKeyType.TokenOnly) || smartKeyType.Equals(PersonSmartKeyType.PINPadAndToken))
        {
            if (string.IsNullOrEmpty(token))
            {
                throw new PersonSmartKeyBadTokenException("Smart-key token must not be null or empty");
            }
        }

        if (smartKeyType.Equals(PersonSmartKeyType.TokenOnly) || smartKeyType.Equals(PersonSmartKeyType.PINPadAndToken))
        {
            if (!string.IsNullOrEmpty(token) && !_tokenRegex.IsMatch(token))
            {
                throw new PersonSmartKeyBadTokenException("Smart-key token must be composed by 8 hexadecimal characters.");
            }
        }

        // For PINPadOnly the token is stored as given, without any check, so null or any string is
        // kept.
        Token = token;
    }

    public SmartKeyProfile Profile { get; private set; }

    public PersonSmartKeyType SmartKeyType { get; private set; }

    /// <summary>
    /// Factory token
    /// </summary>
    [EncryptColumn]
    public string Token { get; private set; }

    /// <summary>
    /// Uses the profile's Id rather than the profile object, so different profile instances with
    /// the same Id contribute the same component. A null or empty token adds no component.
    /// </summary>
    protected override IEnumerable<object> GetAtomicValues()
    {
        yield return Profile.Id;
        yield return SmartKeyType;

        if (!string.IsNullOrEmpty(Token))
        {
            yield return Token;
        }
    }
}
