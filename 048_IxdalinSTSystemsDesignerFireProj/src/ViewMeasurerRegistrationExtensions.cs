using System;
using System.Collections.Generic;
using System.Windows;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Registers a node view measurer twice: under the tree view template name and under the
    /// drawing template name, which <see cref="ModelTreeViewMeasurer"/> looks up by the
    /// <see cref="NamedMetadata"/> name.
    /// </summary>
    internal static class ViewMeasurerRegistrationExtensions
    {
        private delegate INodeViewMeasurer MeasurerFactory(IEnumerable<Lazy<IDecoratorMeasurer, NamedMetadata>> decorators, Size baseSize, Size collapsedSize, Size childrenOffset, bool isCollapsable);

        /// <summary>Same sizes for the tree view and the drawing.</summary>
        public static void RegisterNodeViewMeasurer(this ContainerBuilder builder, Size baseSize, Size collapsedSize, Size childrenOffset, bool isCollapsable, string name, string drawingName)
        {
            RegisterBoth(builder, (d, b, c, o, i) => new NodeViewMeasurer(d, b, c, o, i), new[] { baseSize, baseSize }, new[] { collapsedSize, collapsedSize }, childrenOffset, new[] { isCollapsable, isCollapsable }, name, drawingName);
        }

        /// <summary>Same sizes for the tree view and the drawing.</summary>
        public static void RegisterElementViewMeasurer(this ContainerBuilder builder, Size baseSize, Size collapsedSize, Size childrenOffset, bool isCollapsable, string name, string drawingName)
        {
            RegisterBoth(builder, (d, b, c, o, i) => new ElementViewMeasurer(d, b, c, o, i), new[] { baseSize, baseSize }, new[] { collapsedSize, collapsedSize }, childrenOffset, new[] { isCollapsable, isCollapsable }, name, drawingName);
        }

        /// <summary>The base sizes hold the tree view size first and the drawing size second.</summary>
        public static void RegisterNestedChildrenViewMeasurer(this ContainerBuilder builder, Size[] baseSizes, Size collapsedSize, Size childrenOffset, bool isCollapsable, string name, string drawingName)
        {
            RegisterBoth(builder, (d, b, c, o, i) => new NestedChildrenViewMeasurer(d, b, c, o, i), baseSizes, new[] { collapsedSize, collapsedSize }, childrenOffset, new[] { isCollapsable, isCollapsable }, name, drawingName);
        }

        /// <summary>The collapsed sizes and flags hold the tree view value first and the drawing value second.</summary>
        public static void RegisterSkipChildrenNodeViewMeasurer(this ContainerBuilder builder, Size baseSize, Size[] collapsedSizes, Size childrenOffset, bool[] isCollapsable, string name, string drawingName)
        {
            RegisterBoth(builder, (d, b, c, o, i) => new SkipChildrenNodeViewMeasurer(d, b, c, o, i), new[] { baseSize, baseSize }, collapsedSizes, childrenOffset, isCollapsable, name, drawingName);
        }

        /// <summary>The collapsed sizes and flags hold the tree view value first and the drawing value second.</summary>
        public static void RegisterPanelViewMeasurer(this ContainerBuilder builder, Size baseSize, Size[] collapsedSizes, Size childrenOffset, bool[] isCollapsable, string name, string drawingName)
        {
            RegisterBoth(builder, (d, b, c, o, i) => new PanelViewMeasurer(d, b, c, o, i), new[] { baseSize, baseSize }, collapsedSizes, childrenOffset, isCollapsable, name, drawingName);
        }

        private static void RegisterBoth(ContainerBuilder builder, MeasurerFactory factory, Size[] baseSizes, Size[] collapsedSizes, Size childrenOffset, bool[] isCollapsable, string name, string drawingName)
        {
            Register(builder, factory, baseSizes[0], collapsedSizes[0], childrenOffset, isCollapsable[0], name);
            Register(builder, factory, baseSizes[1], collapsedSizes[1], childrenOffset, isCollapsable[1], drawingName);
        }

        private static void Register(ContainerBuilder builder, MeasurerFactory factory, Size baseSize, Size collapsedSize, Size childrenOffset, bool isCollapsable, string name)
        {
            builder.Register(c => factory(c.Resolve<IEnumerable<Lazy<IDecoratorMeasurer, NamedMetadata>>>(), baseSize, collapsedSize, childrenOffset, isCollapsable))
                .As<INodeViewMeasurer>()
                .WithMetadata<NamedMetadata>(m => m.For(s => s.Name, name))
                .InstancePerLifetimeScope();
        }
    }
}
