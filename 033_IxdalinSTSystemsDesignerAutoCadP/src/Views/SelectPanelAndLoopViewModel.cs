using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Views
{
    /// <summary>
    /// The Assign dialog: the panel and loop to write into the selected fire blocks, starting from
    /// the values they share.
    /// </summary>
    public class SelectPanelAndLoopViewModel : ViewModelBase, ISelectPanelAndLoopViewModel
    {
        private readonly IBlockService _blockService;
        private readonly IProjectViewModel _projectViewModel;
        private readonly IAutoCadCommandService _autoCadCommandService;
        private readonly IDialogService _dialogService;
        private readonly ILogService _logService;
        private List<DeviceModel> _devices = new List<DeviceModel>();
        private string _panelName;
        private string _loopName;

        public SelectPanelAndLoopViewModel(IBlockService blockService, IProjectViewModel projectViewModel,
            IAutoCadCommandService autoCadCommandService, IDialogService dialogService, ILogService logService)
        {
            _blockService = blockService;
            _projectViewModel = projectViewModel;
            _autoCadCommandService = autoCadCommandService;
            _dialogService = dialogService;
            _logService = logService;
            AcceptCommand = new DelegateCommand<IClosable>(Accept, c => true);
            CancelCommand = new DelegateCommand<IClosable>(c => c?.Close(), c => true);
        }

        public string PanelName
        {
            get => _panelName;
            set { _panelName = value; OnPropertyChanged(); }
        }

        public string LoopName
        {
            get => _loopName;
            set { _loopName = value; OnPropertyChanged(); }
        }

        public DelegateCommand<IClosable> AcceptCommand { get; }

        public DelegateCommand<IClosable> CancelCommand { get; }

        public void CopyFromBlockPanelAndLoop()
        {
            _devices = _blockService.GetSelectedDevices();
            PanelName = Common(BlockAttributes.Panel);
            LoopName = Common(BlockAttributes.Loop);
        }

        /// <summary>The value all selected blocks share for the attribute, else empty.</summary>
        private string Common(string attribute)
        {
            var values = _devices.Select(d => d.Properties.TryGetValue(attribute, out var value) ? value as string : string.Empty).Distinct().ToList();
            return values.Count == 1 ? values[0] : string.Empty;
        }

        private void Accept(IClosable view)
        {
            try
            {
                _blockService.UpdatePropertyPanelAndLoopToAllSelectBlocks(PanelName?.Trim(), LoopName?.Trim(), _devices);
                _projectViewModel.RefreshDevices();
                _autoCadCommandService.RefreshPropertiesPalette();
            }
            catch (CadException ex)
            {
                _logService.Error(ex, nameof(Accept));
                _dialogService.ShowAlert(TextResources.Resources.GeneralError);
            }
            view?.Close();
        }
    }
}
