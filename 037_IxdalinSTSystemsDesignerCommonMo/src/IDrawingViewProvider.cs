/*
 * Supplies the drawing view and its configurator as untyped objects.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IDrawingViewProvider
    {
        object DrawingView { get; }

        object DrawingConfigurator { get; }
    }
}
