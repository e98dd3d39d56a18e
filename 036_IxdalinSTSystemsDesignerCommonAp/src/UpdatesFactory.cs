/*
 * Turns stored update data into entry view models and passes along the services that each entry
 * needs to act when the user chooses it.
 */
using System;
using Ixdalin.ST.SystemsDesigner.Common.Updater;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI;

internal class UpdatesFactory : IUpdatesFactory
{
    private readonly IUpdateService _service;
    private readonly IApplicationCloser _applicationCloser;
    private readonly IErrorRegistry _errors;
    private readonly IPopupManager _popupManager;
    private readonly ILogger _logger;

    public UpdatesFactory(IUpdateService service, IApplicationCloser applicationCloser,
        IErrorRegistry errors, IPopupManager popupManager, ILogger logger)
    {
        _service = service;
        _applicationCloser = applicationCloser;
        _errors = errors;
        _popupManager = popupManager;
        _logger = logger;
    }

    public object CreateUpdateEntry(UpdateDataDTO data)
    {
        ArgumentChecker.ThrowIfNullFast(data);

        // Null data throws before this switch. Only the NewVersion type maps to an entry; every
        // other type, listed or not, throws NotSupportedException.
        switch (data.Type)
        {
            case UpdateType.NewVersion:
                return new NewVersionUpdateEntry(data, _service, _applicationCloser, _errors, _popupManager, _logger);
            default:
                throw new NotSupportedException();
        }
    }
}
