using MediatR;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.Persons;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

/// <summary>
/// Commands the reset person passcode.
/// </summary>
/// <param name="PersonID">The person ID.</param>
/// <param name="ConcurrencyToken">The person's current concurrency token.</param>
internal sealed record ResetPersonPasscodeCommand(Guid PersonID, byte[] ConcurrencyToken) : IRequest<ResultModel<ResetPersonPasscodeResponse>>;
