/*
 * Handles the command to start a restore from an existing backup that is looked up by name. Handle
 * checks the request and logs, then TriggerOnDemandRestoreAsync fetches the backup content through
 * the backup service and wraps it in a memory stream. It sends that stream, with the password and
 * the current user context, to the action starter facade as a RestoreBag. After the null check,
 * failures become failure results rather than exceptions.
 */
using Ixdalin.Ace.Authorization.Client.Services;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.BackupRestore.Services;
using Ixdalin.VALVOZA.Common;
using Ixdalin.VALVOZA.Common.Facades;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Models.BackupRestore;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

internal sealed class InitOnDemandRestoreFromNameCommandHandler : IRequestHandler<InitOnDemandRestoreFromNameCommand, ResultModel<BackupRestoreOnDemandModel>>
{
    private readonly ILogger<InitOnDemandRestoreFromNameCommandHandler> _logger;
    private readonly IBackupService _backupService;
    private readonly IUserContextProvider _userContextProvider;
    private readonly IActionStarterFacade _actionStarterFacade;
    public InitOnDemandRestoreFromNameCommandHandler(ILogger<InitOnDemandRestoreFromNameCommandHandler> logger,
                                                     IBackupService backupService,
                                                     IUserContextProvider userContextProvider,
                                                     IActionStarterFacade actionStarterFacade)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _backupService = backupService ?? throw new ArgumentNullException(nameof(backupService));
        _userContextProvider = userContextProvider ?? throw new ArgumentNullException(nameof(userContextProvider));
        _actionStarterFacade = actionStarterFacade ?? throw new ArgumentNullException(nameof(actionStarterFacade));
    }

    /// <summary>
    /// This has the same shape as the file-based handler. Because the method is not async, the null
    /// check throws synchronously, while later errors are caught inside
    /// TriggerOnDemandRestoreAsync.
    /// </summary>
    public Task<ResultModel<BackupRestoreOnDemandModel>> Handle(InitOnDemandRestoreFromNameCommand request, CancellationToken cancellationToken)
    {
        if (request == null)
        {
            throw new ArgumentNullException(nameof(request));
        }
        _logger.LogInformation("Called Handle for {Handler}.", nameof(InitOnDemandRestoreFromNameCommandHandler));

        return TriggerOnDemandRestoreAsync(request, cancellationToken);
    }

    private async Task<ResultModel<BackupRestoreOnDemandModel>> TriggerOnDemandRestoreAsync(InitOnDemandRestoreFromNameCommand request,
                                                                                             CancellationToken cancellationToken)
    {
        try
        {
            // Any exception thrown by the lookup is caught below and returned as a failure result.
            // In that case no RestoreBag is built and the facade is never called.
            var result = await _backupService.GetBackupAsync(request.BackupName, cancellationToken);
            // ToArray copies the returned content into a new byte array, so the stream starts at
            // position zero over the whole backup. The stream is disposed when this method exits.
            using var memoryStream = new MemoryStream(result.ToArray());
            var action = new RestoreBag
            {
                Password = request.Password,
                BackupFile = memoryStream,
                UserContext = _userContextProvider.GetUserContext()
            };

            await _actionStarterFacade.StartBackupRestoreAsync(action, cancellationToken);

            // The restore is reported as in progress as soon as the start call returns. Its
            // completion is not awaited here.
            return ResultModel<BackupRestoreOnDemandModel>.SuccessModelResult(new BackupRestoreOnDemandModel(IsInProgress: true));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(InitOnDemandRestoreFromNameCommandHandler));
            return ResultModel<BackupRestoreOnDemandModel>.FailureModelResult(ex, false);
        }
    }
}
