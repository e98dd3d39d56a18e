using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Taxonomy aspects whose names are passed to the product name handler.
    /// </summary>
    public enum Aspects
    {
        Category,
        Type
    }

    /// <summary>
    /// How many tree levels below a node are used: all of them.
    /// </summary>
    public enum DistributionUsage
    {
        All
    }

    /// <summary>
    /// How many tree levels below a node are used: the node's direct children.
    /// </summary>
    public enum EducationLevel
    {
        First = 1
    }

    /// <summary>
    /// Values of the "ExtinguishingAreasDevice" product attribute: the extinguishing areas of the
    /// device are counted on its loop, or on the first layer above the loop.
    /// </summary>
    public enum ExtinguishingAreas
    {
        LayerOne = 1,
        Loop = 2
    }

    internal static class ModelHelperLevelExtensions
    {
        /// <summary>
        /// The node and its tree children down to the given level.
        /// </summary>
        public static IEnumerable<Node> GetChildren(this IModelHelper helper, Node node, EducationLevel level)
        {
            return helper.GetChildren(node, (int)level);
        }

        /// <summary>
        /// The node and all its tree children.
        /// </summary>
        public static IEnumerable<Node> GetChildren(this IModelHelper helper, Node node, DistributionUsage usage)
        {
            return helper.GetChildren(node);
        }
    }
}
