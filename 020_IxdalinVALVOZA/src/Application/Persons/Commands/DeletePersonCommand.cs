/*
 * Request to delete a person by id, guarded by a concurrency token.
 */
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

internal sealed record DeletePersonCommand(Guid PersonId, byte[] ConcurrencyToken) : IRequest<ResultModel>;
