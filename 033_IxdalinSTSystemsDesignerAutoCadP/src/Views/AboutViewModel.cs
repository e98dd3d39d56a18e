using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Views
{
    /// <summary>The About dialog: plug-in, CAD, .NET and system versions.</summary>
    public class AboutViewModel : ViewModelBase, IAboutViewModel
    {
        public AboutViewModel(ISystemInfo systemInfo)
        {
            SystemInfo = systemInfo.GetSystemInfo();
            CloseCommand = new DelegateCommand<IClosable>(c => c?.Close(), c => true);
        }

        public SystemInfo SystemInfo { get; }

        public DelegateCommand<IClosable> CloseCommand { get; }
    }
}
