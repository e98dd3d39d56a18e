using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class NavigateToChildSetter : IPropertySetter
    {
        private readonly DefaultPropertySetter _setter;
        private readonly IModelHelper _helper;
        private readonly int _viewTemplateAttributeId;
        
        private readonly List<string> _navigateToParentViewTemplates = new List<string>
        {
            "PanelInterface"
        };

        public NavigateToChildSetter(IModelHelper helper, DefaultPropertySetter setter)
        {
            _setter = setter;
            _helper = helper;
            _viewTemplateAttributeId = helper.GetAttributeId("ViewTemplate");
        }
        
        /// <summary>
        /// For a non-null value, the parent's property is pointed at the node, or at the parent
        /// itself for PanelInterface templates. The default setter always runs afterwards.
        /// </summary>
        public bool SetValue(Node node, PropertyDefinition propertyDefinition, object newValue)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(propertyDefinition);

            if (newValue != null)
            {
                Node propertyParent = node.RuntimeContext.Helper.GetParent(node, out var parentInterface);

                if (propertyParent != null)
                {
                    node.ProductInfo.Attributes.TryGet(_viewTemplateAttributeId, out string viewTemplate);
                    
                    /*Navigate to property parent for 'PanelInterface' products
                     * Panel compliances and the frame & cassettes do not have a value of the property on top level.
                     * Therefore in order to display a displayname of these products the navigation path points back to the parent
                     * where the property can be found
                     */
                    Node navigationTarget = _navigateToParentViewTemplates.Contains(viewTemplate) ? propertyParent : node;
                    
                    // Workaround to trigger INotifyPropertyChanged event that is not triggered on setting the same value
                    propertyParent.PropertyBag.SetProperty(propertyDefinition.PropertyId, null);

                    propertyParent.PropertyBag.SetProperty(propertyDefinition.PropertyId, navigationTarget);
                }
            }

            return _setter.SetValue(node, propertyDefinition, newValue);
        }

        public void Undo(RuntimeChangeProperty change, object valueToSet, bool undo, PropertyDefinition propertyDefinition)
        {
            _setter.Undo(change, valueToSet, undo, propertyDefinition);
        }
    }
}
