/*
 * Request to remove a person's sync entry by ACE person id.
 */
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

internal sealed record DeletePersonFromSyncCommand(string AcePersonId) : IRequest<ResultModel>;
