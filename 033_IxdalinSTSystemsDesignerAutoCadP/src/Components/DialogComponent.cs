/*
 * Shows dialogs through AutoCAD's application alert and modal window calls, and resolves the
 * requested window type from the bootstrapper container.
 */
using System.Windows;

using Core = Autodesk.AutoCAD.ApplicationServices.Core;

using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.IOC;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Components
{
    [SuppressMessage("NDepend", "ND1400:AvoidNamespacesMutuallyDependent", Justification = "We are not using Service Locator so we need to solve the dialog using the BootStrapper.", Scope = "deep")]
    public class DialogComponent : IDialogService, IService
    {          
        public void ShowAlert(string message)
        {
            Core.Application.ShowAlertDialog(message);
        }

        public void ShowModalWindow<T>()
        {            
            // T is resolved from the container and cast to a WPF Window. ShowModalWindow parents
            // it to AutoCAD's main window and blocks until the user closes it, and Close is called
            // afterwards.
            var window = Bootstraper.Resolve<T>() as Window;
            Core.Application.ShowModalWindow(
                Core.Application.MainWindow.Handle,
                window,
                false);
            window.Close();
        }
    }
}
