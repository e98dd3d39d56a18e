/*
 * Presents an available new version as an update entry; its icon button downloads the installer
 * through the update service, starts it and closes the application. The constructor hands the base
 * entry a subtitle made of the activation date as yyyy-MM-dd plus an install prompt, along with
 * the description and the change-log link texts. IsBusy links the two commands: it is set for the
 * whole download, so the button cannot run again meanwhile, and it is cleared in finally on every
 * path.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Ixdalin.ST.SystemsDesigner.Common.Application.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Common.Updater;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI;

internal class NewVersionUpdateEntry : UpdateEntry
{
    private readonly IUpdateService _service;
    private readonly IApplicationCloser _applicationCloser;
    private readonly IErrorRegistry _errors;
    private readonly IPopupManager _popupManager;
    private readonly ILogger _logger;

    public NewVersionUpdateEntry(UpdateDataDTO data, IUpdateService service, IApplicationCloser applicationCloser,
        IErrorRegistry errors, IPopupManager popupManager, ILogger logger) : base(Resources.NewVersionAvailable,
         $"{data.ActivationDate:yyyy-MM-dd}\r\n{Resources.InstallNewVersion}", data.Description,
        Resources.ReadChangeLog, Resources.HideChangeLog, data.Type)
    {
        _service = service;
        _applicationCloser = applicationCloser;
        _errors = errors;
        _popupManager = popupManager;
        _logger = logger;
    }

    protected override bool IconButtonCommandCanExecute()
    {
        return !IsBusy;
    }

    /// <summary>
    /// Nothing happens unless the application closer agrees to close. A null or empty installer
    /// path starts nothing and leaves the application open. Update service errors are shown in a
    /// dialog with their message. A failure to start the process is registered as an error and
    /// logged.
    /// </summary>
    protected override async void IconButtonCommandExecute()
    {
        if (await _applicationCloser.CanClose())
        {
            IsBusy = true;

            try
            {
                string installerFile = await _service.DownloadAsync();

                if (!string.IsNullOrEmpty(installerFile))
                {
                    ProcessStartInfo procInfo = new ProcessStartInfo(installerFile, "-auto")
                    {
                        UseShellExecute = true
                    };

                    Process.Start(procInfo);

                    // Reached only when Process.Start did not throw, so a failed launch leaves the
                    // application open.
                    _applicationCloser.Close();
                }
            }
            catch (UpdateServiceException ex)
            {
                var popup = new ConfirmationPopup(ex.Message, null, PopupResults.Ok, _logger) { MinWidth = 350 };
                await _popupManager.ShowDialog(popup);
            }
            catch (Win32Exception ex)
            {
                _errors.Register(this, Resources.FailedToStartUpdate, ex, ErrorTypes.Error | ErrorTypes.Log);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
    protected override bool LinkCommandCanExecute()
    {
        return true;
    }

    protected override void LinkCommandExecute()
    {
        DetailsShown = !DetailsShown;
    }
}
