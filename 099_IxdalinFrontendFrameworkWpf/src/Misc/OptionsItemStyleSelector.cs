/*
 * Chooses a container style for each options entry from the entry's Kind: header and separator
 * entries get their own styles, and every other item, including objects that are not
 * OptionsItemViewModel, gets ItemStyle. A style left unset makes the selector return null.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Frontend.Framework.Wpf.Misc
{
    public class OptionsItemStyleSelector : StyleSelector
    {
        public Style HeaderStyle { get; set; }

        public Style SeparatorStyle { get; set; }

        public Style ItemStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is OptionsItemViewModel optionsItemViewModel)
            {
                switch (optionsItemViewModel.Kind)
                {
                    case OptionKind.Header:
                        return HeaderStyle;
                    case OptionKind.Separator:
                        return SeparatorStyle;
                    default:
                        return ItemStyle;
                }
            }

            return ItemStyle;
        }
    }
}
