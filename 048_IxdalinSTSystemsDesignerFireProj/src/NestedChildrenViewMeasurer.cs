/*
 * Measures a view where each scoped child contributes the SizeHelper.CombineMaximums of its own
 * item size and the base class's children size computed for that child, so that child's own scoped
 * children count too. The combined size of the node's decorators is added as one more entry, all
 * entries are appended horizontally, and the children offset is subtracted.
 */
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class NestedChildrenViewMeasurer : NodeViewMeasurer
{
    public NestedChildrenViewMeasurer(IEnumerable<Lazy<IDecoratorMeasurer, NamedMetadata>> decoratorsMeasurers, Size baseSize, Size baseCollapsedSize, Size childrenOffset, bool isCollapsable)
        : base(decoratorsMeasurers, baseSize, baseCollapsedSize, childrenOffset, isCollapsable)
    {
    }

    protected override Size GetChildrenAdditionalSize(Node node, ModelTreeViewMeasurer measurer)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        var sizes = node.RuntimeContext.Helper.GetScopedChildren(node)
            .Select(c => SizeHelper.CombineMaximums(measurer.MeasureItemSize(c), base.GetChildrenAdditionalSize(c, measurer)))
            .ToList();
        var decoratorsSize = SizeHelper.CombineMaximums(GetDecoratorsSizes(node, measurer).ToArray());
        sizes.Add(decoratorsSize);
        return SizeHelper.Substract(SizeHelper.AppendHorizontally(sizes.ToArray()), ChildrenOffset);
    }
}
