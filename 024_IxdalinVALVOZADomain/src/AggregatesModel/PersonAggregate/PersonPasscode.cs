/*
 * Stores a person's current six-digit passcode together with a previous value that must not be a
 * plain six-digit code. The constructor validates both values, and the equality components include
 * the previous value only when it is not blank.
 */
using Ixdalin.VALVOZA.Domain.Attributes;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.SeedWork;
using System.Text.RegularExpressions;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;

public sealed class PersonPasscode : ValueObject
{
    /// <summary>
    /// Matches exactly six digit characters, for example '012345'. Because RegexOptions.ECMAScript
    /// is not set, \d also accepts Unicode decimal digits from other scripts.
    /// </summary>
    private static readonly Regex _passcodeRegex = new("^\\d{6}$", RegexOptions.Compiled, TimeSpan.FromSeconds(2));

    public const string DefaultPasscode = "000000";

    private PersonPasscode() { }

    public PersonPasscode(string value, string previousValue)
    {
        Value = ValidatePassCode(value);
        PreviousValue = ValidateHashedPasscode(previousValue);
    }

    /// <summary>
    /// Last person-passcode
    /// </summary>
    [EncryptColumn]
    public string Value { get; private set; }

    /// <summary>
    /// Previous person-passcode
    /// </summary>
    public string PreviousValue { get; private set; }

    /// <summary>
    /// PreviousValue is skipped when it is null, empty or whitespace, so those three cases
    /// contribute the same components.
    /// </summary>
    protected override IEnumerable<object> GetAtomicValues()
    {
        yield return Value;

        if (!string.IsNullOrWhiteSpace(PreviousValue))
        {
            yield return PreviousValue;
        }
    }

    private static string ValidatePassCode(string passcode)
    {
        if (passcode is not null && _passcodeRegex.IsMatch(passcode))
        {
            return passcode;
        }

        throw new PersonPasscodeBadPasscodeException("Passcode must contain exactly 6 digits. Leading zeros are allowed.");
    }

    /// <summary>
    /// Inverts the passcode check: null, or any value that is not exactly six digits (such as a
    /// longer hash string), is returned. A six-digit value such as '123456' throws, so a plain
    /// passcode cannot be stored as the previous one.
    /// </summary>
    private static string ValidateHashedPasscode(string hash)
    {
        if (hash is null || !_passcodeRegex.IsMatch(hash) || hash.Length > 6)
        {
            return hash;
        }

        throw new PersonPasscodeIllegalHashException("The previous passcode should be hashed.");
    }
}
