/*
 * Distinguishes three option kinds: Item is 0, Header 1, Separator 2.
 */
# nullable disable

namespace Ixdalin.Frontend.Framework.Wpf.Misc
{
    public enum OptionKind
    {
        Item,
        Header,
        Separator
    }
}
