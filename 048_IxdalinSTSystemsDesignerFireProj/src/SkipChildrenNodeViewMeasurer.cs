/*
 * A NodeViewMeasurer variant that passes every constructor setting unchanged to the base class and
 * overrides only the size added for a node's children.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class SkipChildrenNodeViewMeasurer : NodeViewMeasurer
{
    /// <summary>
    /// Initializes a new instance of the SkipChildrenNodeViewMeasurer class
    /// </summary>
    public SkipChildrenNodeViewMeasurer(IEnumerable<Lazy<IDecoratorMeasurer, NamedMetadata>> decoratorsMeasurers
            , Size baseSize
            , Size baseCollapsedSize
            , Size childrenOffset
            , bool isCollapsable
    ) : base(decoratorsMeasurers, baseSize, baseCollapsedSize, childrenOffset, isCollapsable)
    {
    }


    /// <inheritdoc />
    protected override Size GetChildrenAdditionalSize(Node node, ModelTreeViewMeasurer measurer)
    {
        // An empty Size is (0,0), so this measurer adds no width or height for the children.
        return new Size();
    }
}
