using System.Windows.Media.Imaging;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Views
{
    /// <summary>The drawing block chosen in the library dialog, with its preview.</summary>
    public class BlockViewModel : ViewModelBase, IBlockViewModel
    {
        private readonly IBlockService _blockService;

        public BlockViewModel(IBlockService blockService) => _blockService = blockService;

        public BlockModel Block { get; private set; }

        public BitmapImage Preview { get; private set; }

        public void Load(BlockModel block)
        {
            Block = block;
            Preview = block == null ? null : _blockService.GetPreviewIconFromBlock(block.ObjectId) as BitmapImage;
            OnPropertyChanged(nameof(Block));
            OnPropertyChanged(nameof(Preview));
        }
    }
}
