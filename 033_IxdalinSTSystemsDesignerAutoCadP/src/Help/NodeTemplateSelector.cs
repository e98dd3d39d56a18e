/*
 * Picks a WPF data template for a summary tree node by its SummaryItemType, using the four
 * templates that are set as properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Help
{
    public class NodeTemplateSelector : DataTemplateSelector
    {
        public DataTemplate LoopNodeTemplate { get; set; }
        public DataTemplate PanelNodeTemplate { get; set; }
        public DataTemplate SystemNodeTemplate { get; set; }
        public DataTemplate DeviceNodeTemplate { get; set; }

        /// <summary>
        /// The checks run in the order System, Panel, Loop. If a matching template property was
        /// never set, null is returned for that type.
        /// </summary>
        public override DataTemplate SelectTemplate(Object item, DependencyObject container)
        {
            var nodeType = item as SummaryItem;
            if (nodeType != null)
            {
                if (nodeType.SummaryItemType == SummaryItemType.System)
                {
                    return SystemNodeTemplate;
                }
                if (nodeType.SummaryItemType == SummaryItemType.Panel)
                {
                    return PanelNodeTemplate;
                }
                if (nodeType.SummaryItemType == SummaryItemType.Loop)
                {
                    return LoopNodeTemplate;
                }

                // Any SummaryItemType other than System, Panel or Loop falls back to the device
                // template.
                return DeviceNodeTemplate;
            }
            // Items that are not SummaryItem instances, including null, throw
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
