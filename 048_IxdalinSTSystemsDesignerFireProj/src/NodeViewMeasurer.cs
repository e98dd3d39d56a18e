/*
 * Base measurer for node views: Measure forwards to MeasureInternal, which returns the collapsed
 * size for a collapsed node and otherwise the base size summed with the children's additional
 * size. Subclasses override MeasureInternal, GetChildrenAdditionalSize or AgregateChildrenSizes to
 * change the layout. They can reuse GetDecoratorsSizes, which reads decorator names from a node
 * attribute and measures each one with the injected decorator measurer whose metadata name
 * matches.
 */
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class NodeViewMeasurer : INodeViewMeasurer
{
    private Size _baseSize;
    private Size _baseCollapsedSize;
    private Size _childrenOffset;
    private bool _isCollapsable;
    private readonly List<Lazy<IDecoratorMeasurer, NamedMetadata>> _decoratorMeasurers;
    /// <summary>
    /// Attribute id looked up from the first node that needs it and reused afterwards; -1 means it
    /// has not been looked up yet.
    /// </summary>
    private int _decoratorsAttributeId = -1;

    public NodeViewMeasurer(IEnumerable<Lazy<IDecoratorMeasurer, NamedMetadata>> decoratorsMeasurers, Size baseSize, Size baseCollapsedSize, Size childrenOffset, bool isCollapsable)
    {
        _baseSize = baseSize;
        _baseCollapsedSize = baseCollapsedSize;
        _childrenOffset = childrenOffset;
        _isCollapsable = isCollapsable;
        _decoratorMeasurers = decoratorsMeasurers.ToList();
    }

    protected Size ChildrenOffset => _childrenOffset;

    public Size Measure(Node node, ModelTreeViewMeasurer measurer)
    {
        return MeasureInternal(node, measurer);
    }

    protected virtual Size MeasureInternal(Node node, ModelTreeViewMeasurer measurer)
    {
        if (IsExpanded(node))
        {
            var additionalSize = GetChildrenAdditionalSize(node, measurer);
            return SizeHelper.Sum([_baseSize, additionalSize]);
        }

        return _baseCollapsedSize;
    }

    protected virtual Size GetChildrenAdditionalSize(Node node, ModelTreeViewMeasurer measurer)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        // Each scoped child is measured through the tree measurer, and the joined sizes minus the
        // children offset form the amount added to the base size.
        var sizes = node.RuntimeContext.Helper.GetScopedChildren(node).Select(n => measurer.MeasureItemSize(n)).ToList();
        return SizeHelper.Substract(AgregateChildrenSizes(sizes), _childrenOffset);
    }

    protected virtual Size AgregateChildrenSizes(IEnumerable<Size> sizes)
    {
        return SizeHelper.AppendHorizontally(sizes.ToArray());
    }

    protected virtual double AgregateChildrenWidths(IEnumerable<double> widths)
    {
        if (!widths.Any())
        {
            return 0;
        }
        return widths.Sum();
    }

    private bool IsExpanded(Node node)
    {
        // A view that is not collapsable always counts as expanded; otherwise the node's
        // IsExpanded property bag entry decides.
        return !_isCollapsable || (bool)node.PropertyBag.GetProperty(nameof(INodeViewViewModel.IsExpanded));
    }

    protected List<string> GetDecorators(Node node)
    {
        List<string> decorators = new List<string>();
        if (_decoratorsAttributeId < 0)
        {
            _decoratorsAttributeId = node.RuntimeContext.Helper.GetAttributeId("ViewTemplateDecorators");
        }

        if (node.ProductInfo.Attributes.TryGet(_decoratorsAttributeId, out string decoratorsAttributeValue))
        {
            // The attribute is a comma-separated list: " A, ,B" yields ["A", "B"], because entries
            // are trimmed and blank ones dropped.
            decorators = decoratorsAttributeValue.Split(',').Select(s => s.Trim()).Where(s => !string.IsNullOrEmpty(s)).ToList();
        }

        return decorators;
    }

    protected Size MeasureDecorator(Node node, ModelTreeViewMeasurer measurer, string decoratorName)
    {
        var measurerLazy = _decoratorMeasurers.FirstOrDefault(l => l.Metadata.Name == decoratorName);
        // Only the matching measurer's lazy value is created. A name with no registered measurer
        // yields an empty Size, which GetDecoratorsSizes then filters out.
        return measurerLazy?.Value.Measure(node, measurer) ?? new Size();
    }
    protected List<Size> GetDecoratorsSizes(Node node, ModelTreeViewMeasurer measurer)
    {
        List<Size> decoratorsSizes = new List<Size>();
        var decorators = GetDecorators(node);
        if (decorators != null)
        {
            // Sizes of 0 by 0 are left out of the returned list.
            decoratorsSizes = decorators.Select(d => MeasureDecorator(node, measurer, d)).Where(s => s.Height > 0 || s.Width > 0).ToList();
        }

        return decoratorsSizes;
    }
}
