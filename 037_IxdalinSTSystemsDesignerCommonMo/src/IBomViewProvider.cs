/*
 * Supplies a BOM view and its configurator as untyped objects.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IBomViewProvider
    {
        object BomView { get; }

        object BomConfigurator { get; }
    }
}
