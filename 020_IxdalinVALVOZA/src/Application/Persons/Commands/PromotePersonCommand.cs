using MediatR;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Models.Persons;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

/// <summary>
/// Command for person promotion to an ACE native person.
/// </summary>
/// <param name="PersonId">The current person's <see cref="Guid" />.</param>
/// <param name="ConcurrencyToken">The person's current concurrency token.</param>
internal sealed record PromotePersonCommand(Guid PersonId, byte[] ConcurrencyToken)
    : IRequest<ResultModel<AcePersonModel>>;
