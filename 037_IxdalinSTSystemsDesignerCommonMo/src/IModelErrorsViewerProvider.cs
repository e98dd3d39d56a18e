/*
 * Supplies an errors viewer as an untyped object.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IModelErrorsViewerProvider
    {
        object ErrorsViewer { get; }
    }
}
