/*
 * Measures a decorator from the node's in-scope children, the node itself included, keeping only
 * those whose up interfaces carry the configured behavior name. Each kept child is measured
 * through the tree measurer, the sizes are joined with SizeHelper.AppendHorizontally, and the
 * fixed offset is then added with SizeHelper.Sum.
 */
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class DecoratorMeasurerScopedChildren : IDecoratorMeasurer
{
    private readonly string _interfaceBehaviorName;
    private readonly Size _offset;

    public DecoratorMeasurerScopedChildren(string interfaceBehaviorName, Size offset)
    {
        _interfaceBehaviorName = interfaceBehaviorName;
        _offset = offset;
    }

    public Size Measure(Node node, ModelTreeViewMeasurer measurer)
    {
        Foundation.ArgumentChecker.ThrowIfNullFast(node);
        Foundation.ArgumentChecker.ThrowIfNullFast(measurer);
        var size = SizeHelper.AppendHorizontally(GetChildren(node)
            .Select(measurer.MeasureItemSize)
            .ToArray());
        return SizeHelper.Sum([size, _offset]);
    }

    private IEnumerable<Node> GetChildren(Node node)
    {
        return node.RuntimeContext.Helper.GetInScopeChildrenWithSelf(node)
            .Where(IsCorrectInterfaceBehavior);
    }

    private bool IsCorrectInterfaceBehavior(Node child)
    {
        // A null or empty behavior name keeps every child.
        return string.IsNullOrEmpty(_interfaceBehaviorName)
               || child.ProductInfo.UpInterfaces.Any(i => i.Model.Behavior == _interfaceBehaviorName);
    }
}
