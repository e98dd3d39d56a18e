/*
 * Declares a parameterless mediator request whose answer is the current synchronization status,
 * wrapped in a ResultModel.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

namespace Ixdalin.VALVOZA.Synchronization.Queries;

[EmptyMediatorRequest]
public sealed record GetSynchronizationStatusQuery : IRequest<ResultModel<SynchronizationStatus>>;
