using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Views
{
    /// <summary>
    /// The Configure dialog: links a block of the drawing to a block of the Systems Designer block
    /// library, which writes the product's attributes into the block and its references, or
    /// removes them.
    /// </summary>
    public class ConfigureLibraryViewModel : ViewModelBase, IConfigureLibraryViewModel
    {
        private readonly IBlockService _blockService;
        private readonly ILibraryService _libraryService;
        private readonly IDialogService _dialogService;
        private readonly ILogService _logService;
        private BlockModel _selectedBlock;

        public ConfigureLibraryViewModel(IBlockService blockService, ILibraryService libraryService, IBlockViewModel blockViewModel,
            IDialogService dialogService, ILogService logService)
        {
            _blockService = blockService;
            _libraryService = libraryService;
            BlockViewModel = blockViewModel;
            _dialogService = dialogService;
            _logService = logService;
            AssignCommand = new DelegateCommand<object>(o => Link(true), o => SelectedBlock != null && SelectedSsdBlock != null);
            RemoveCommand = new DelegateCommand<object>(o => Link(false), o => SelectedBlock?.ProductId != null);
            CloseCommand = new DelegateCommand<IClosable>(c => c?.Close(), c => true);
        }

        public IBlockViewModel BlockViewModel { get; }

        public List<BlockModel> Blocks { get; private set; } = new List<BlockModel>();

        public List<BlockModel> SsdBlocks { get; private set; } = new List<BlockModel>();

        public BlockModel SelectedBlock
        {
            get => _selectedBlock;
            set
            {
                _selectedBlock = value;
                BlockViewModel.Load(value);
                SelectedSsdBlock = SsdBlocks.FirstOrDefault(b => value != null && b.ProductId == value.ProductId);
                OnPropertyChanged();
                OnPropertyChanged(nameof(SelectedSsdBlock));
            }
        }

        public BlockModel SelectedSsdBlock { get; set; }

        public DelegateCommand<object> AssignCommand { get; }

        public DelegateCommand<object> RemoveCommand { get; }

        public DelegateCommand<IClosable> CloseCommand { get; }

        public void Initialize()
        {
            Blocks = _blockService.GetAllBlocksFromActiveDocument();
            try
            {
                SsdBlocks = _libraryService.GetAllBlocksFromSsdLibrary();
            }
            catch (CadException ex)
            {
                _logService.Error(ex, nameof(Initialize));
                _dialogService.ShowAlert(TextResources.Resources.GeneralError);
                SsdBlocks = new List<BlockModel>();
            }
            OnPropertyChanged(nameof(Blocks));
            OnPropertyChanged(nameof(SsdBlocks));
            SelectedBlock = null;
        }

        /// <summary>Links the chosen library block, or removes the linked product's attributes.</summary>
        private void Link(bool isUpdate)
        {
            var block = SelectedBlock;
            var ssdBlock = isUpdate ? SelectedSsdBlock : block;
            try
            {
                _libraryService.EnrichBlockWithSsdAttributes(block, ssdBlock, isUpdate);
            }
            catch (CadException ex)
            {
                _logService.Error(ex, nameof(Link));
                _dialogService.ShowAlert(TextResources.Resources.GeneralError);
            }
            Blocks = _blockService.GetAllBlocksFromActiveDocument();
            OnPropertyChanged(nameof(Blocks));
            SelectedBlock = Blocks.FirstOrDefault(b => b.Name == block.Name);
        }
    }
}
