// Stand-in for the Access Management System (AMS) as VALVOZA (021) reaches it over the message broker:
// the data AMS holds for those requests, in memory. Persons (credential holders) are added, changed and
// deleted by VALVOZA; no licence is installed, so every licence key is unanswered (a licence server
// always refuses); audit-trail events that VALVOZA publishes are kept in arrival order.
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Stubs.AmsResponder;

public sealed class AmsDirectory
{
    /// <summary>Error codes of a refused person request (HTTP-like, as AMS's REST side uses).</summary>
    public const int BadRequest = 400;
    public const int NotFound = 404;

    private readonly object _gate = new();
    private readonly List<CredentialHolder> _persons = new();
    private readonly List<EventSpecification> _events = new();
    private long _lastId = 0x0010_0000_0000_0000;

    /// <summary>Licence requests received (each one refused).</summary>
    public int LicenseRequests { get; private set; }

    public IReadOnlyList<EventSpecification> Events
    {
        get { lock (_gate) return _events.ToList(); }
    }

    /// <summary>No licence file is installed here: no key has a value, whatever is asked.</summary>
    public IList<License> GetLicenseValues(IEnumerable<string> keys)
    {
        lock (_gate)
        {
            LicenseRequests++;
            return new List<License>();
        }
    }

    /// <summary>Persons matching the given id and names (each filter only when given), in creation order.</summary>
    public IList<CredentialHolder> Find(string id, string firstName, string lastName, int offset, int limit)
    {
        lock (_gate)
        {
            return _persons
                .Where(p => string.IsNullOrEmpty(id) || p.Id == id)
                .Where(p => string.IsNullOrEmpty(firstName) || string.Equals(p.FirstName, firstName, StringComparison.OrdinalIgnoreCase))
                .Where(p => string.IsNullOrEmpty(lastName) || string.Equals(p.LastName, lastName, StringComparison.OrdinalIgnoreCase))
                .Skip(offset)
                .Take(limit)
                .Select(Copy)
                .ToList();
        }
    }

    /// <summary>The persons with the given ids that exist, in the order asked.</summary>
    public IList<CredentialHolder> FindMany(IEnumerable<string> ids)
    {
        lock (_gate)
        {
            return (ids ?? Enumerable.Empty<string>())
                .Select(id => _persons.FirstOrDefault(p => p.Id == id))
                .Where(p => p is not null)
                .Select(Copy)
                .ToList();
        }
    }

    /// <summary>Adds a person; a person needs a last name. Returns the new id, or the reason of the refusal.</summary>
    public (string Id, int ErrorCode, string ErrorMessage) Add(string firstName, string lastName, DateTime? dateOfBirth,
        string personClassId, string companyId, string divisionId)
    {
        if (string.IsNullOrWhiteSpace(lastName))
        {
            return (null, BadRequest, "The last name of a person is required.");
        }

        lock (_gate)
        {
            var person = new CredentialHolder
            {
                Id = (++_lastId).ToString("X16"),
                FirstName = firstName,
                LastName = lastName,
                BirthDate = dateOfBirth,
                PersonClass = personClassId is null ? null : new PersonClass { Id = personClassId },
                Company = companyId is null ? null : new Company { Id = companyId },
                DivisionId = divisionId,
                CreationDate = DateTimeOffset.UtcNow,
            };
            _persons.Add(person);
            return (person.Id, 0, null);
        }
    }

    /// <summary>Changes a person's names, birth date, class and company (the division stays).</summary>
    public (int ErrorCode, string ErrorMessage) Update(string id, string firstName, string lastName, DateTime? dateOfBirth,
        string personClassId, string companyId)
    {
        if (string.IsNullOrWhiteSpace(lastName))
        {
            return (BadRequest, "The last name of a person is required.");
        }

        lock (_gate)
        {
            var person = _persons.FirstOrDefault(p => p.Id == id);
            if (person is null)
            {
                return (NotFound, $"Person {id} not found.");
            }

            person.FirstName = firstName;
            person.LastName = lastName;
            person.BirthDate = dateOfBirth;
            person.PersonClass = personClassId is null ? person.PersonClass : new PersonClass { Id = personClassId };
            person.Company = companyId is null ? person.Company : new Company { Id = companyId };
            person.ModificationDate = DateTimeOffset.UtcNow;
            return (0, null);
        }
    }

    public (int ErrorCode, string ErrorMessage) Delete(string id)
    {
        lock (_gate)
        {
            return _persons.RemoveAll(p => p.Id == id) == 0 ? (NotFound, $"Person {id} not found.") : (0, null);
        }
    }

    public void Record(EventSpecification specification)
    {
        lock (_gate)
        {
            _events.Add(specification);
        }
    }

    private static CredentialHolder Copy(CredentialHolder p) => new()
    {
        Id = p.Id,
        FirstName = p.FirstName,
        LastName = p.LastName,
        BirthDate = p.BirthDate,
        PersonClass = p.PersonClass,
        Company = p.Company,
        DivisionId = p.DivisionId,
        CreationDate = p.CreationDate,
        ModificationDate = p.ModificationDate,
    };
}
