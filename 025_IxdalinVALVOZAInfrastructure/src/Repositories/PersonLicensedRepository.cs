namespace Ixdalin.VALVOZA.Infrastructure.Repositories;

using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Infrastructure.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// A decorator for <see cref="IPersonRepository"/> that enforces license limits for user creation.
/// </summary>
internal sealed class PersonLicensedRepository : IPersonRepository
{
    private readonly IPersonRepository _inner;
    private readonly ILicenseCheckService _licenseService;

    /// <summary>
    /// Initializes a new instance of the <see cref="PersonLicensedRepository"/> class.
    /// </summary>
    /// <param name="repository">The inner repository to wrap.</param>
    /// <param name="licenseService">The service to check license limits.</param>
    public PersonLicensedRepository(IPersonRepository repository, ILicenseCheckService licenseService)
    {
        // Both dependencies are checked when the object is built, so no method has to handle a
        // missing store or license service later.
        _inner = repository ?? throw new ArgumentNullException(nameof(repository));
        _licenseService = licenseService ?? throw new ArgumentNullException(nameof(licenseService));
    }

    /// <inheritdoc />
    public IQueryable<Person> AllPersons => _inner.AllPersons;

    /// <inheritdoc />
    public IUnitOfWork UnitOfWork => _inner.UnitOfWork;

    /// <inheritdoc />
    /// <remarks>This method checks the license limits before adding a new person.</remarks>
    public async Task<Person> AddAsync(Person person, CancellationToken cancellationToken)
    {
        // A null person is rejected before the license service is called, so a bad argument never
        // reaches the license check.
        ArgumentNullException.ThrowIfNull(person);

        // The limit check runs before the inner add. If it throws, the person is never handed to
        // the inner store.
        await _licenseService.CheckUserLicenseLimitsAsync(1, cancellationToken);

        return await _inner.AddAsync(person, cancellationToken);
    }

    /// <inheritdoc />
    /// <remarks>This method checks the license limits before adding multiple persons.</remarks>
    public async Task AddManyAsync(IEnumerable<Person> persons, CancellationToken cancellationToken)
    {
        // A null sequence is rejected here, before it is enumerated or counted.
        ArgumentNullException.ThrowIfNull(persons);

        // Materialize the sequence once so the count comes from a fixed set of items. An existing
        // array is reused as is, without copying.
        var enumerated = persons as Person[] ?? persons.ToArray();

        // The whole batch is checked as one request, so five new people are counted as 5 against
        // the limit, not 1 five times. An empty sequence is checked with a count of 0.
        await _licenseService.CheckUserLicenseLimitsAsync((uint)enumerated.Length, cancellationToken);

        await _inner.AddManyAsync(persons, cancellationToken);
    }

    /// <inheritdoc />
    public Task DeleteAsync(Guid id, byte[] rowVersion, CancellationToken cancellationToken) =>
        _inner.DeleteAsync(id, rowVersion, cancellationToken);

    /// <inheritdoc />
    public Task DeleteManyAsync(IEnumerable<Person> persons, CancellationToken cancellationToken) =>
        _inner.DeleteManyAsync(persons, cancellationToken);

    /// <inheritdoc />
    public Task<bool> ExistsAsync(Guid personId, CancellationToken cancellationToken) =>
        _inner.ExistsAsync(personId, cancellationToken);

    /// <inheritdoc />
    public Task<IReadOnlyList<Person>> GetAllWithPersonAssignmentsAsync(CancellationToken cancellationToken) =>
        _inner.GetAllWithPersonAssignmentsAsync(cancellationToken);

    /// <inheritdoc />
    public Task<Person> GetAsync(Guid id, CancellationToken cancellationToken) =>
        _inner.GetAsync(id, cancellationToken);

    /// <inheritdoc />
    public Task<Person?> GetByAceIdAsync(string acePersonId, CancellationToken cancellationToken) =>
        _inner.GetByAceIdAsync(acePersonId, cancellationToken);

    /// <inheritdoc />
    public Task<IReadOnlyList<Person>> GetDanglingPersonsAsync(CancellationToken cancellationToken) =>
        _inner.GetDanglingPersonsAsync(cancellationToken);

    /// <inheritdoc />
    public Task<Person> GetWithPersonAssignmentsAsync(Guid id, CancellationToken cancellationToken) =>
        _inner.GetWithPersonAssignmentsAsync(id, cancellationToken);

    /// <inheritdoc />
    public Task UpdateAsync(Person person, byte[] rowVersion, CancellationToken cancellationToken) =>
        _inner.UpdateAsync(person, rowVersion, cancellationToken);
}
