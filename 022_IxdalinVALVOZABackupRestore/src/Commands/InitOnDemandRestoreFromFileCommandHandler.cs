/*
 * Handles the command to start a restore from a backup file carried in the request itself. Handle
 * checks the request and logs, then TriggerOnDemandRestoreAsync copies the file into memory,
 * bundles it with the password and the current user context into a RestoreBag, and passes that to
 * the action starter facade. After the null check, a failure comes back as a failure result rather
 * than as an exception.
 */
using Ixdalin.Ace.Authorization.Client.Services;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common;
using Ixdalin.VALVOZA.Common.Facades;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Models.BackupRestore;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

internal sealed class InitOnDemandRestoreFromFileCommandHandler : IRequestHandler<InitOnDemandRestoreFromFileCommand, ResultModel<BackupRestoreOnDemandModel>>
{
    private readonly ILogger<InitOnDemandRestoreFromFileCommandHandler> _logger;
    private readonly IUserContextProvider _userContextProvider;
    private readonly IActionStarterFacade _actionStarterFacade;

    public InitOnDemandRestoreFromFileCommandHandler(ILogger<InitOnDemandRestoreFromFileCommandHandler> logger,
                                                     IUserContextProvider userContextProvider,
                                                     IActionStarterFacade actionStarterFacade)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _userContextProvider = userContextProvider ?? throw new ArgumentNullException(nameof(userContextProvider));
        _actionStarterFacade = actionStarterFacade ?? throw new ArgumentNullException(nameof(actionStarterFacade));
    }

    /// <summary>
    /// This method is not async, so a null request throws ArgumentNullException straight to the
    /// caller instead of faulting the returned task. The remaining work is delegated so that its
    /// exceptions are caught in the helper.
    /// </summary>
    public Task<ResultModel<BackupRestoreOnDemandModel>> Handle(InitOnDemandRestoreFromFileCommand request, CancellationToken cancellationToken)
    {
        if (request == null)
        {
            throw new ArgumentNullException(nameof(request));
        }
        _logger.LogInformation("Called Handle for {Handler}.", nameof(InitOnDemandRestoreFromFileCommandHandler));

        return TriggerOnDemandRestoreAsync(request, cancellationToken);
    }

    private async Task<ResultModel<BackupRestoreOnDemandModel>> TriggerOnDemandRestoreAsync(InitOnDemandRestoreFromFileCommand request,
                                                                                             CancellationToken cancellationToken)
    {
        try
        {
            // The request's file content is copied into a MemoryStream that this method owns. The
            // using declaration disposes it when the method exits, after the start call has been
            // awaited.
            using var memoryStream = new MemoryStream();
            request.BackupFile.CopyTo(memoryStream);
            var action = new RestoreBag
            {
                Password = request.Password,
                BackupFile = memoryStream,
                UserContext = _userContextProvider.GetUserContext()
            };

            await _actionStarterFacade.StartBackupRestoreAsync(action, cancellationToken);

            // IsInProgress is reported as true once the facade call returns. This handler neither
            // waits for the restore to finish nor inspects its outcome.
            return ResultModel<BackupRestoreOnDemandModel>.SuccessModelResult(new BackupRestoreOnDemandModel(IsInProgress: true));
        }
        catch (Exception ex)
        {
            // Errors from the copy, the user context lookup or the facade are logged and returned
            // as a failure result that carries the exception, so callers get a ResultModel instead
            // of a throw.
            _logger.LogError(ex, "{Handler} failed.", nameof(InitOnDemandRestoreFromFileCommandHandler));
            return ResultModel<BackupRestoreOnDemandModel>.FailureModelResult(ex, false);
        }
    }
}
