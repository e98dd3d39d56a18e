using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.Persons;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Persons.Queries;

/// <summary>
/// Represents query for searching person by its <see cref="Guid"/>.
/// </summary>
internal sealed record GetPersonByIdQuery : IRequest<ResultModel<PersonModel>>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="GetPersonByIdQuery"/> class.
    /// </summary>
    /// <param name="personId">The person identifier.</param>
    public GetPersonByIdQuery(Guid personId)
    {
        // An empty Guid is rejected at construction, so every query instance holds a non-empty
        // person identifier.
        if (personId == Guid.Empty)
        {
            throw new ArgumentNullException(nameof(personId));
        }

        PersonId = personId;
    }

    /// <summary>
    /// Gets person identifier.
    /// </summary>
    public Guid PersonId { get; }
}
