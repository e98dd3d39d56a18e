using System.Windows;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    /// <summary>
    /// Gives the size an item of the model tree takes, without creating its container.
    /// </summary>
    public interface IModelTreeViewMeasurer
    {
        Size MeasureItemSize(object item);
    }
}
