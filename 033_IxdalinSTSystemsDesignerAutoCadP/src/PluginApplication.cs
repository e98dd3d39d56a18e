using Autodesk.AutoCAD.Runtime;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.IOC;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.Business;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin
{
    /// <summary>
    /// The plug-in's entry, created by the CAD host when it loads the assembly. Initialize hooks
    /// the resolver of the Systems Designer assemblies, then sets the language, adds the ribbon
    /// tab and palette, starts following the drawings and adds the context menu; Terminate undoes
    /// them.
    /// </summary>
    public class PluginApplication : IExtensionApplication
    {
        public void Initialize()
        {
            AssemblyResolver.SetupResolver();
            if (!AssemblyResolver.IsSsdInstalled() || !AssemblyResolver.IsSsdVersionCompatible())
            {
                throw new SystemsDesignerNotFoundException(
                    $"Systems Designer {AssemblyResolver.SsdCompatibleVersion} or later is not installed.");
            }
            Bootstraper.Resolve<ILanguageService>().SetupLanguage();
            Bootstraper.Resolve<IToolbarService>().AddToolBar();
            Bootstraper.Resolve<IDeviceHandler>().StartWorkspace();
            Bootstraper.Resolve<IContextMenu>().CreateContextMenu();
        }

        public void Terminate()
        {
            Bootstraper.Resolve<IContextMenu>().RemoveContextMenu();
            Bootstraper.Resolve<IDeviceHandler>().EndWorkspace();
            Bootstraper.Stop();
        }
    }
}
