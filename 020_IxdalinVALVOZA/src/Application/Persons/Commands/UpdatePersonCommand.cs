/*
 * MediatR command carrying the edited person model; its handler returns the updated person.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.Persons;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

internal sealed record UpdatePersonCommand(PersonModel PersonModel) : IRequest<ResultModel<PersonModel>>;
