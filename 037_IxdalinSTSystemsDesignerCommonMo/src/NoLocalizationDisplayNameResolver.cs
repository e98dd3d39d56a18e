/*
 * Returns the name id itself as the display name, with no lookup.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model;

internal class NoLocalizationDisplayNameResolver : IDisplayNameResolver
{
    public string GetDisplayName(string nameId)
    {
        return nameId;
    }
}
