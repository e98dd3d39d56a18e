/*
 * Exports the content of an IDrawingModel in a format given by name.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IDrawingViewExporter
    {
        void Export(string format, IDrawingModel content);
    }
}
