/*
 * A read-only item exposing a header, an identifier and two flags: visibility and default
 * selection.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Application
{
    public interface ISideContentItem
    {
        string Header { get; }

        string Id { get; }

        bool IsVisible { get; }

        bool SelectedByDefault { get; }
    }
}
