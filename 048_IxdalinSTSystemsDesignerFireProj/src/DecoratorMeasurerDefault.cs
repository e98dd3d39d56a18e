/*
 * Gives every node the same decorator size, fixed when the instance is constructed, and ignores
 * both the node and the tree measurer.
 */
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class DecoratorMeasurerDefault : IDecoratorMeasurer
{
    private readonly Size _decoratorSize;
    public DecoratorMeasurerDefault(Size size)
    {
        _decoratorSize = size;
    }
    public Size Measure(Node node, ModelTreeViewMeasurer measurer)
    {
        return _decoratorSize;
    }
}
