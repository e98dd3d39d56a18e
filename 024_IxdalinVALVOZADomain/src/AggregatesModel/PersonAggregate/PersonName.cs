/*
 * Holds a person's first and last name as a value object built from the two names. Both public
 * constructors apply the same rules to each name they validate: it must not be blank, must be at
 * most 32 characters, and must not contain an asterisk. The one-argument constructor fills the
 * first name with DefaultFirstName, which it stores without validation.
 */
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.SeedWork;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
public sealed class PersonName : ValueObject
{
    #region Fields
    /// <summary>
    /// These limits match the MaxLength(32) attributes on the properties, so changing one without
    /// the other lets them disagree.
    /// </summary>
    private const uint _firstNameMaxLength = 32;
    private const uint _lastNameMaxLength = 32;
    public const string DefaultFirstName = "--";
    #endregion

    #region Constructors
    private PersonName() { }

    public PersonName(string lastName)
    {
        LastName = ValidateLastName(lastName);
        FirstName = DefaultFirstName;
    }

    /// <summary>
    /// JSON deserialization goes through this constructor, so names read from JSON are validated
    /// too.
    /// </summary>
    [JsonConstructor]
    public PersonName(string firstName, string lastName)
    {
        FirstName = ValidateFirstName(firstName);
        LastName = ValidateLastName(lastName);
    }
    #endregion

    #region Properties

    [MaxLength(32)]
    public string FirstName { get; private set; }
    [MaxLength(32)]
    public string LastName { get; private set; }
    #endregion

    #region Implementations
    /// <inheritdoc/>
    protected override IEnumerable<object> GetAtomicValues()
    {
        // Both names are yielded as the atomic values, first name before last name.
        yield return FirstName;
        yield return LastName;
    }
    #endregion

    #region Private Members
    private static string ValidateFirstName(string firstName)
    {
        // IsNullOrWhiteSpace also rejects names made only of spaces. The length test uses the raw
        // Length, so 32 characters pass and 33 throw the too-long exception.
        if (string.IsNullOrWhiteSpace(firstName))
        {
            throw new PersonNameBadFirstnameException("Firstname cannot be null or empty.");
        }

        if (firstName.Length > _firstNameMaxLength)
        {
            throw new PersonNameFirstnameTooLongException($"The maximum length for firstname is {_firstNameMaxLength} characters.");
        }

        if (ContainsSpecialChars(firstName))
        {
            throw new PersonNameFirstnameInvalidCharException("The first name contains invalid characters");
        }

        return firstName;
    }

    private static string ValidateLastName(string lastName)
    {
        if (string.IsNullOrWhiteSpace(lastName))
        {
            throw new PersonNameBadLastnameException("Lastname cannot be null or empty.");
        }

        if (lastName.Length > _lastNameMaxLength)
        {
            throw new PersonNameLastnameTooLongException($"The maximum length for lastname is {_lastNameMaxLength} characters.");
        }

        if (ContainsSpecialChars(lastName))
        {
            throw new PersonNameLastnameInvalidCharException("The last name contains invalid characters");
        }

        return lastName;
    }

    /// <summary>
    /// Determines whether the specified name contains special characters.
    /// </summary>
    /// <param name="name">first or last name</param>
    private static bool ContainsSpecialChars(string name)
    {
        // Only the asterisk counts as special here, and every other character, digits and
        // punctuation included, is allowed.
        return name.Contains('*');
    }
    #endregion
}
