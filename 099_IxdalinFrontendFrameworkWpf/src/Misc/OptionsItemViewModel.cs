/*
 * Describes one immutable entry in an options list, and the constructor used fixes its Kind: no
 * arguments make a separator, a header alone makes a header, and a header with a content view
 * model makes a selectable item.
 */
namespace Ixdalin.Frontend.Framework.Wpf.Misc
{
    public class OptionsItemViewModel
    {
        public OptionsItemViewModel()
        {
            Kind = OptionKind.Separator;
        }

        public OptionsItemViewModel(string header)
        {
            Kind = OptionKind.Header;
            Header = header;
        }

        public OptionsItemViewModel(string header, ModelWrapperViewModelBase contentViewModel)
        {
            Kind = OptionKind.Item;
            Header = header;
            ContentViewModel = contentViewModel;
        }

        public OptionKind Kind { get; }
        public string Header { get; }
        public ModelWrapperViewModelBase ContentViewModel { get; }
    }
}
