/*
 * Request to demote a person by ACE person id, with concurrency token.
 */
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

internal sealed record DemotePersonCommand(string AcePersonId, byte[] ConcurrencyToken) : IRequest<ResultModel>;
