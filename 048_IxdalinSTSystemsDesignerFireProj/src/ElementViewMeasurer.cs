/*
 * Measures an element view by passing the base node measurement, expanded or collapsed, together
 * with every non-zero decorator size to SizeHelper.CombineMaximums. The base measurement is the
 * first entry and is the only one when the node has no decorators.
 */
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class ElementViewMeasurer : NodeViewMeasurer
{
    public ElementViewMeasurer(IEnumerable<Lazy<IDecoratorMeasurer, NamedMetadata>> decoratorsMeasurers, Size baseSize, Size baseCollapsedSize, Size childrenOffset, bool isCollapsable)
        : base(decoratorsMeasurers, baseSize, baseCollapsedSize, childrenOffset, isCollapsable)
    {
    }

    protected override Size MeasureInternal(Node node, ModelTreeViewMeasurer measurer)
    {
        List<Size> sizes = [base.MeasureInternal(node, measurer)];
        sizes.AddRange(GetDecoratorsSizes(node, measurer));
        return SizeHelper.CombineMaximums(sizes.ToArray());
    }
}
